/// <summary>
/// Shortens a count for display. Values below 1000, including negatives, are shown as they are.
/// Larger values become whole thousands plus "K" with integer division, so 1999 shows as "1K".
/// </summary>
public class FunctionHelper : Singleton<FunctionHelper>
{
    public string GetNumToStringAbbreviations(int num)
    {
        if (num < 1000)
        {
            return num.ToString();
        }
        else
        {
            return (num / 1000) + "K";
        }
    }
}
