/// <summary>
/// Activation asks GlobalHub to set the camera behind the player.
/// </summary>
public class CutsceneForceCameraEvent : Event {
    protected override void Activate() {
        GlobalHub.Instance.SetCamBehindPlayer();
    }
}
