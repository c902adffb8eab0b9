using System;
using System.Globalization;
using System.Text;
using System.Windows.Browser;

namespace Valnebex.Web.Silverlight.Core.System.Cookies
{
    /// <summary>
    /// Keeps string settings in document.cookie. Names and values become UTF-8, then base64, then
    /// uppercase hex, so only 0-9 and A-F reach the cookie string.
    /// </summary>
    public class CookiesManager
    {
        #region Private Class Members and Methods
        internal static String GetCookie(String key)
        {
            string bEncoded, bDecoded;
            string[] vcookie = HtmlPage.Document.Cookies.Split(';');
            foreach (string item in vcookie)
            {
                // Base64 padding '=' turns into hex 3D, so a well-formed entry splits into exactly
                // two parts. Other entries are skipped.
                string[] vitem = item.Split('=');
                //first see that there are only 2 items 
                if (vitem.Length == 2)
                {
                    //vitem[0] this first contains the cookie name, we have to decode it before we compare it, because when we created it we encoded it
                    bEncoded = Decode(vitem[0].Trim());
                    //See if it is the cookie we are looking for;
                    if (bEncoded == key)
                    {
                        //This is the cookie we want, so return the value!
                        // first decode it
                        bDecoded = Decode(vitem[1].Trim());
                        //RETURN THE DECODED VALUE!!!!
                        return bDecoded;
                    }
                }
            }
            // Returned when no entry's decoded name matches the key.
            return string.Empty;

        }

        internal static void SetCookie(String key, String value)
        {
            string bKey = Encode(key);
            string bValue = Encode(value);
            // Expiry at DateTime.MaxValue keeps the cookie across sessions. No path is given, so
            // the browser's default path applies.
            DateTime setTime = DateTime.MaxValue;
            string sCookie = String.Format("{0}={1};expires={2}", bKey, bValue, setTime.ToString("R"));
            HtmlPage.Document.SetProperty("cookie", sCookie);
            return;
        }

        internal static void DeleteCookie(String key)
        {
            string bKey = Encode(key);
            // Deletes by overwriting with an empty value and a past expiry. The key is encoded the
            // same way as in SetCookie so it matches.
            DateTime setTime = DateTime.Now - TimeSpan.FromDays(1);
            string sCookie = String.Format("{0}=;expires={1}", bKey, setTime.ToString("R"));
            HtmlPage.Document.SetProperty("cookie", sCookie);
            return;
        }

        static String Encode(String sValue)
        {
            // first convert it to base64 so we take away some unlegall chars(not forall) but some, for exampl ";" is taking out.
            byte[] byteArray = null;
            String bValue = string.Empty;
            String retVal = string.Empty;

            bValue = ConvertToBase64String(sValue);
            // set byte array from our b64
            byteArray = Encoding.UTF8.GetBytes(bValue);

            // add the bytes to our string
            for (int i = 0; i < byteArray.Length; i++)
            {
                // Example: "a" is UTF-8 0x61, base64 "YQ==", hex "59513D3D". So one byte grows to
                // eight characters.
                retVal += byteArray[i].ToString("X2");
            }
            return retVal;
        }



        /// <summary>
        /// Odd length or any pair that isn't hex returns an empty string instead of throwing.
        /// </summary>
        static String Decode(String sValue)
        {
            // there must be an even number!, we always use 2 chars, so if there isent 2 chars for the last value return a empty string = not a valid value = cookie doesent exist
            if (unchecked(sValue.Length % 2 != 0))
            {
                return string.Empty;
            }

            // we only make a temp value, so only the right length
            byte[] byteArray = new byte[sValue.Length / 2];
            string hexByte;
            // lets decode the string into the byteArray, byteArray are UTF8 with base64, so we must decode this using base64 to get the original string
            int bi = 0;
            //first byte = 2 chars on the acctual string. acctual string => 0,2,4,6,8,10 => therefore 0+=2
            //acctual string => 0,2,4,6,8,10 => therefore 0+=2
            //acctual byte => 0,1,2,3,4,5 => therefore bi++
            for (int i = 0; i < sValue.Length; i += 2)
            {
                //get the 2 chars for one byte
                hexByte = sValue.Substring(i, 2);
                //convert from hex to a byte, we must store it in the right place in the temp byteArray
                if (!byte.TryParse(hexByte, NumberStyles.HexNumber, null, out byteArray[bi]))
                {
                    return string.Empty;
                }
                //increment bytePosition so we store the next value at the next index
                bi++;
            }
            //we have now decoded from hex to byte, and stored it in the represend index in byteArray, now we must convert the byteArray object to a string
            //using UTF8, but it also need g64 decoding
            string result = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
            try
            {
                result = ConvertFromBase64String(result);
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            return result;
        }

        static String ConvertToBase64String(String s)
        {
            //we get a good result back
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            return Convert.ToBase64String(bytes);
        }

        static String ConvertFromBase64String(String s)
        {
            //we get a good result back
            byte[] bytes = Convert.FromBase64String(s);
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        #endregion
    }
}
