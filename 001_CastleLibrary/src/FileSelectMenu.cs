/// <summary>
/// Opening the menu also calls Open on every FileRow child, refreshing each slot's display.
/// </summary>
public class FileSelectMenu : Menu {
    public override void Open() {
        base.Open();
        foreach(FileRow fr in GetComponentsInChildren<FileRow>()) {
            fr.Open();
        }
    }
}
