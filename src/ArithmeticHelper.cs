using System.Text.RegularExpressions;

/// <summary>
/// String checks for the host's ids and the cheat console.
/// </summary>
public class ArithmeticHelper : Singleton<ArithmeticHelper>
{
    /// <summary>
    /// Removes every white-space character (spaces, tabs, line breaks) from str.
    /// </summary>
    public void FilterStringAllSpace(ref string str)
    {
        str = Regex.Replace(str, @"\s", string.Empty);
    }

    /// <summary>
    /// True when str is an int, which is given in value (0 otherwise).
    /// </summary>
    public bool isNumberic(string str, out int value)
    {
        return int.TryParse(str, out value);
    }
}
