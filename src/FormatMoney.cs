/// <summary>Amounts as the shop shows them, with thousands separators.</summary>
public static class FormatMoney
{
    public static string FormatNumber(int _number)
    {
        return _number.ToString("n0");
    }
}
