/*
 * Keeps one settings area in the registry under HKEY_CURRENT_USER\Software, named by the subkey
 * given at construction. Subclasses override the empty LoadDataPrivate and SaveDataPrivate hooks
 * and call ReadDataPrivate and WriteDataPrivate from them. LoadData and SaveData run those hooks
 * and then clear m_bUpdate, and Destructor saves only while that flag is set.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System;

public partial class CqwDataRegistry : System.IDisposable
{
    protected string m_psSubKey;
    /// <summary>
    /// Dirty flag that callers set after changing data; every load or save clears it.
    /// </summary>
    public bool m_bUpdate = false;
    public CqwDataRegistry(string psSubKey)
    {
        m_psSubKey = psSubKey;
        m_bUpdate = false;
    }

    public CqwDataRegistry()
    {
        m_psSubKey = "";
        m_bUpdate = false;
    }

    // This code added to correctly implement the disposable pattern.
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
    {
    }

    #region IDisposable Members

    public void Dispose()
    {
        // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
        Dispose( true);
        GC.SuppressFinalize( this );
    }
    #endregion

    public void Destructor()
    {
        if (m_bUpdate)
        {
            SaveData();
        }
    }

    public void LoadData()
    {
        LoadDataPrivate();
        m_bUpdate = false;
    }

    public void SaveData()
    {
        SaveDataPrivate();
        m_bUpdate = false;
    }

    public bool ReadData(string psSubKey2, ref string ReturnString)
    {
        string strName = null;
        bool bRet = true;
        strName = ("HKEY_CURRENT_USER" + @"\Software\LorraVel\");
        strName = (strName + m_psSubKey);
        // Registry.GetValue returns null when the key is missing but returns the "" default when
        // only the value name is absent. So false means the subkey path does not exist, and an
        // empty string can still come back with true.
        ReturnString = (string)Registry.GetValue(strName, psSubKey2, "");
        
        if (ReturnString == null)
        {
        bRet = false;
        }
        return bRet;
        
    }


    protected virtual void LoadDataPrivate()
    {
    }


    protected virtual void SaveDataPrivate()
    {
    }

    protected bool ReadDataPrivate(string psSubKey, ref string ReturnString)
    {
        bool bRetReadData = ReadData(psSubKey, ref ReturnString);
        return bRetReadData;
    }


    protected bool WriteDataPrivate(string psName, string psValue)
    {
        bool bRetValue = WriteData(psName, psValue);
        return bRetValue;
    }
}
