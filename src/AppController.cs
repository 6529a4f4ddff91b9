/// <summary>
/// Static state shared between scenes: the chosen mother and whether a dialog is open.
/// </summary>
public class AppController
{
    public static int motherNumber;
    public static bool isDialogue;
}
