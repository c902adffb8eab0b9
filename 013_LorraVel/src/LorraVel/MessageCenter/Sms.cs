#pragma warning disable 1591
#pragma warning restore 1591

namespace LorraVel.MessageCenter
{
    /// <summary>
    /// Summary description for SmsMessage.
    /// </summary>
    public class SmsMessage
    {
        // Declare members used by SMS 
        // Telephone number
        public string strPhoneNumber;
        // Message context
        public string strMessageText;
    }

    /// <summary>
    /// Summary description for PduMessage.
    /// </summary>
    class PduMessage
    {
        /// <summary>
        /// Null until a PDU string is assigned.
        /// </summary>
        public string sPdu  = null;
        /// <summary>
        /// Kept separately from sPdu. It stays 0 until it is set.
        /// </summary>
        public int    nPduLen = 0;
    }
}
