/// <summary>
/// Counts activations in a static counter shared by every instance; the fourth starts
/// cutsceneFinale and resets the count to zero.
/// </summary>
public class FellaHelpPollEvent : Event {
    private static int NUM_HELPED;

    private readonly int MAX_NUM_HELPED = 4;

    public Cutscene cutsceneFinale;

    protected override void Activate() {
        NUM_HELPED++;
        if(NUM_HELPED == MAX_NUM_HELPED) {
            GlobalHub.Instance.SetCutscene(cutsceneFinale);
            NUM_HELPED = 0;
        }
    }
}
