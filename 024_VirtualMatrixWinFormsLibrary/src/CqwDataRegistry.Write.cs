using Microsoft.Win32;

public partial class CqwDataRegistry
{
    /// <summary>
    /// Writes psValue as the string value psName under the same key that ReadData reads.
    /// </summary>
    public bool WriteData(string psName, string psValue)
    {
        string strName = ("HKEY_CURRENT_USER" + @"\Software\LorraVel\") + m_psSubKey;
        Registry.SetValue(strName, psName, psValue);
        return true;
    }
}
