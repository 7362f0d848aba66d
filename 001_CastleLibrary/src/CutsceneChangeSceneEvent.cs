/// <summary>
/// When this cutscene event activates, it calls GlobalHub's QuitGame.
/// </summary>
public class CutsceneChangeSceneEvent : Event {
    protected override void Activate() {
        GlobalHub.Instance.QuitGame();
    }
}
