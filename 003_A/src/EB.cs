namespace A
{
    /// <summary>
    /// A shell command's output held the marker that says the phone did not know the command (ShellCommand).
    /// </summary>
    public class EB : System.Exception
    {
    }
}
