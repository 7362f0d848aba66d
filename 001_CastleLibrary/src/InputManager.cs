/// <summary>
/// Holds a static IsJumpPress method that takes nothing and returns nothing.
/// </summary>
public class InputManager {
    public static void IsJumpPress() {

    }
}
