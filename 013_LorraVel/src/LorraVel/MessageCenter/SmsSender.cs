using System;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using LorraVel.ManagedUtil;

namespace LorraVel.MessageCenter{

	public class SmsSender:IDisposable
	{
		static uint m_nNumInit = 0;

		private uint m_nMacroId;
		private ArrayList m_pMessagesList;
		private SerialPort m_pCommPort;
		private unsafe void* m_nHandle;
		private int m_nCom;
		private ValueType m_pPtrSession;
		private Thread m_pSendingThread;
			
		public delegate void OperationEnded(SmsSender Sender, e_QS_RESULT eResult);
        public event OperationEnded OnOperationEnded;

		public uint MacroId
		{
			get { return m_nMacroId; }
			set { m_nMacroId = value; }
		}

		public ValueType SessionPtr
		{
			get { return m_pPtrSession; }
			set { m_pPtrSession = value; }
		}

        public unsafe SmsSender(int nModemCom)
        {

            Loader pLoader = null;
            m_nCom = nModemCom;
            m_pMessagesList = new ArrayList();
            m_nHandle = null;


            // Each instance loads the shared native helper here and unloads it again in Dispose.
            pLoader = Loader.Instance();
            pLoader.Load();
        }

        protected virtual void Dispose(bool disposing)
		{
			// Only an explicit Dispose unloads. A call with false releases nothing.
			if (disposing)
				Unload();	
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		//*****************************
		//Function: AddMessageToList
		//Description: Fills the collecteion of SmsMessage objects with the message to send
		//*****************************		
		public void AddMessageToList(SmsMessage pMessage)
		{
			m_pMessagesList.Add(pMessage);
		}

		//*****************************
		//Function: EncodeBufferToGSMCharset
		//Description: walks the buffer; no characters are currently remapped
		//*****************************
		private void EncodeBufferToGSMCharset(Byte[] buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				int nChar = (int) buffer[i];
			}
		}

		//*****************************
		//Function: EncodeStringToGSMCharset
		//Description: converts the string to ASCII bytes, passes them through
		//EncodeBufferToGSMCharset and converts them back to a string
		//*****************************
		private string EncodeStringToGSMCharset(String strCommand)
		{
			Byte[] buffer = null;
			ASCIIEncoding asci = new ASCIIEncoding();

			// ASCIIEncoding turns every character above U+007F into '?', so the result holds only
			// ASCII.
			buffer = asci.GetBytes(strCommand);
			
			EncodeBufferToGSMCharset(buffer);
			
			string strModifiedCommand = asci.GetString(buffer, 0, buffer.Length);
		
			return strModifiedCommand;
		}

		//*****************************
		//Function: GetPdu
		//Description: Constructs PDU string with the input number and text
		//*****************************
        
        private static readonly byte PDU_NUMBER_TYPE_INTERNATION = 0x91;
        private static readonly byte PDU_NUMBER_TYPE_UNKNOWN = 0x81;

        private static readonly int PDU_UDH_LENGTH = 6;

        private static readonly int GSM_CHARS_IN_SMS = 160;
        private static readonly int GSM_CHARS_IN_MULTIPART_SMS = 153;
        private static readonly int UCS2_CHARS_IN_SMS = 70;
        /// <summary>
        /// 67 UCS-2 characters are 134 octets, which leaves room for the 6-octet header within 140.
        /// </summary>
        private static readonly int UCS2_CHARS_IN_MULTIPART_SMS = 67;

		private PduMessage[] GetPdu(String sNumber, String sMessage)
		{
			/*
			 * GSM messages contain 160 characters of text as these are limited to 140 octets. 
			 * If a message is longer than 160 characters in length, 
			 * the message is broken into segments, where each segment has a header. 
			 * When the receiving handset receives the message it reassembles the segments to form the complete message. 
			 * These segments are known as concatenated messages.
			 * This decreases the maximum message length to 153 characters per concatenated message to allow enough space for the header.
			 * */

			/*
			 * SMS Text messages (GSM messages) are either 7-bit or 8-bit in length. 
			 * 7-bit messages are the standard form. 
			 * In the 7-bit world, since characters are 7 bit, each message byte position is shifted with 
			 * re-spect to the one previous so that the message fits within the 140 byte octet limitation.
			 * 7-bit messages can contain 160 characters. 
			 * A concatenated 7-bit message can contain 153 characters since 7 characters are used as a message header.
			 * */

			string strNumberReversed;
			
			string sNumberFormat = null;
			
			string sMessageEndoding;
			
			string sMessageBlockPdu = null;
			byte nMessageBlockLength;
			byte nMessageLengthCalc;
			PduMessage pPdu = null;
			StringBuilder sbPdu = null;
			string sPdu = null;
			string[] sArrayMessageBlocks = null;
			
			bool bIsUnicode = false;
			int nMaximumMessageLeng = 0;
			int nSegmentLength;
			int nStartPosition = 0;
			List<PduMessage> pList = new List<PduMessage>();
			
			// Done before the length checks so that each line break counts as one character and is
			// encoded as one.
			sMessage = sMessage.Replace(Environment.NewLine, "\n");
			bIsUnicode = IsUnicodeString(sMessage);
			
			if (bIsUnicode == true)
			{
				nMaximumMessageLeng = UCS2_CHARS_IN_SMS;
				nSegmentLength = UCS2_CHARS_IN_MULTIPART_SMS;
				sMessageEndoding = "08";
			}
			else
			{
				nMaximumMessageLeng = GSM_CHARS_IN_SMS;
				nSegmentLength = GSM_CHARS_IN_MULTIPART_SMS;
				sMessageEndoding = "00";
			}

			if (sNumber.StartsWith("+"))
			{
				sNumberFormat = PDU_NUMBER_TYPE_INTERNATION.ToString("X2");
				// The "+" is dropped because type 0x91 already marks the number as international.
				sNumber = sNumber.Substring(1);
			}
			else
			{
				sNumberFormat = PDU_NUMBER_TYPE_UNKNOWN.ToString("X2");
			}
			
			strNumberReversed = EncodeSemiOctets(sNumber);
			
			// The address length counts the digits, not the F that fills an odd count.
			string strNumberLen = sNumber.Length.ToString("X2");

			if (sMessage.Length <= nMaximumMessageLeng)
			{
				//Single message, no user data header
				if (bIsUnicode == true)
				{
					sMessageBlockPdu = GetUnicodeString(sMessage);
				}
				else
				{
					sMessageBlockPdu = GetGsm7BitString(sMessage, 0);
				}

				// Two hex characters per octet. The byte cast holds because a single part is at
				// most 140 octets.
				nMessageBlockLength = (byte)(sMessageBlockPdu.Length / 2);
				// For 7-bit text the length field counts septets, not octets: one a character,
				// two for a character of the extension table.
				nMessageLengthCalc = (byte)CountSeptets(sMessage);

				sbPdu = new StringBuilder();
				sbPdu.Append("00"); //no SMSC address
				sbPdu.Append("01"); //SMS-SUBMIT
				sbPdu.Append("00"); //message reference
				sbPdu.Append(strNumberLen);
				sbPdu.Append(sNumberFormat);
				sbPdu.Append(strNumberReversed);
				sbPdu.Append("00"); //protocol identifier
				sbPdu.Append(sMessageEndoding);
				if (bIsUnicode == true)
				{
					// For UCS-2 the length field counts octets. Example: 70 characters are 140
					// octets, written as "8C".
					sbPdu.Append(nMessageBlockLength.ToString("X2"));
				}
				else
				{
					sbPdu.Append(nMessageLengthCalc.ToString("X2"));
				}
				sbPdu.Append(sMessageBlockPdu);
				sPdu = sbPdu.ToString();

				pPdu = new PduMessage();
				pPdu.sPdu = sPdu;
				// Counts the octets after the leading "00" SMSC field: hex characters minus those
				// two, halved.
				pPdu.nPduLen = (sPdu.Length - 2) / 2; //Substract 2 chars in the beginning for the length of SCA block
				pList.Add(pPdu);
			}
			else
			{
				//
				//Format PDU with concatenation
				int nMessageBlocks = (sMessage.Length / nSegmentLength);
				// Rounds up. Example: 400 GSM characters at 153 per part give 3 parts of 153, 153
				// and 94 characters.
				if(sMessage.Length % nSegmentLength != 0) 
					nMessageBlocks++; 

				sArrayMessageBlocks = new string[nMessageBlocks];
				for (int i = 0; i < sArrayMessageBlocks.Length; i++)
				{
					if(nStartPosition + nSegmentLength < sMessage.Length)
					{
						sArrayMessageBlocks[i] = sMessage.Substring(nStartPosition, nSegmentLength);
					}
					else
					{
						sArrayMessageBlocks[i] = sMessage.Substring(nStartPosition, sMessage.Length - nStartPosition);
					}
					nStartPosition += nSegmentLength;
					
					//Get encoded message block
					if(bIsUnicode == true)
					{
						sMessageBlockPdu = GetUnicodeString(sArrayMessageBlocks[i]);
					}
					else
					{
						sMessageBlockPdu = GetGsm7BitString(sArrayMessageBlocks[i], 1); //one fill bit after the user data header
					}
					
					//Determine the size of the user data including the header
					nMessageBlockLength = (byte)(sMessageBlockPdu.Length / 2 + PDU_UDH_LENGTH);
					// The 6 header octets and the fill bit take 7 septets; the characters follow.
					nMessageLengthCalc = (byte)(7 + CountSeptets(sArrayMessageBlocks[i]));

					sbPdu = new StringBuilder();
					sbPdu.Append("00"); //no SMSC address
					// 0x40 in the first octet flags that the user data starts with a header.
					sbPdu.Append("41"); //SMS-SUBMIT with user data header
					sbPdu.Append("00"); //message reference
					sbPdu.Append(strNumberLen);
					sbPdu.Append(sNumberFormat);
					sbPdu.Append(strNumberReversed);
					sbPdu.Append("00"); //protocol identifier
					sbPdu.Append(sMessageEndoding);
					if (bIsUnicode == true)
					{
						sbPdu.Append(nMessageBlockLength.ToString("X2"));
					}
					else
					{
						sbPdu.Append(nMessageLengthCalc.ToString("X2"));
					}
					//Concatenation header: length, IEI, IE length, reference, total parts, part number
					sbPdu.Append("05");
					sbPdu.Append("00");
					sbPdu.Append("03");
					sbPdu.Append("A2");
					// The part count and the part number are written as two hex digits each, so
					// this layout holds up to 255 parts.
					sbPdu.Append(sArrayMessageBlocks.Length.ToString("X2"));
					sbPdu.Append((i + 1).ToString("X2"));
					sbPdu.Append(sMessageBlockPdu);
					sPdu = sbPdu.ToString();

					pPdu = new PduMessage();
					pPdu.sPdu = sPdu;
					pPdu.nPduLen = (sPdu.Length - 2) / 2; //Substract 2 chars in the beginning for the length of SCA block
					pList.Add(pPdu);
				}
			}

			return pList.ToArray();
		}

		//*****************************
		//Function: CountSeptets
		//Description: number of septets that GetGsm7BitString gives the string
		//*****************************
		private int CountSeptets(string s)
		{
			int nBits = 0;
			for (int i = 0; i < s.Length; i++)
				nBits += Module1.fa(s[i]).Length;
			return nBits / 7;
		}

		//*****************************
		//Function: GetUnicodeString
		//Description: Transform string into UCS2 (big endian) hexadecimal characters
		//*****************************
		private string GetUnicodeString(string s)
		{
			//create string to return
			String sOut = null;
			Byte[] bytes = null;
			// Two octets per UTF-16 unit, high byte first. Example: "A" gives "0041".
			bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(s);			
			
			sOut = String.Empty;
		    for(int i=0;i < bytes.Length;i++)
			{
				Byte bUni = bytes[i];
				sOut += bUni.ToString("X2");
			}			 

			return sOut;
		}

		//*****************************
		//Function: GetGsm7BitString
		//Description: Transform string into gsm 7 bit encoded charcters
		//*****************************
		private string GetGsm7BitString(String s, int nPaddingSize)
		{
			string sBinary = null;
			Byte[] bytes = null;
			string sBit7 = null;
			string sPdu = null;
			sBinary = "";
			bytes = null;
			sBit7 = "";
			sPdu = "";

			/*
			 * In the 7-bit world, since characters are 7 bit, each message byte position is shifted with 
			 * respect to the one previous so that the message fits within the 140 byte octet limitation.
			 * */
			//Set the fill bits placeholders
			for (int i = 0; i < nPaddingSize; i++) {
				// The fill bits sit below all character bits so that, after the 6-octet header,
				// the first character starts on a septet boundary.
				sBinary = sBinary + "0"; //1 pad = 1 bit
			}

			//Change letters into their index form in the default gsm alphabet
			for (int i = 0; i < s.Length; i++)
			{
				sBit7 = Module1.fa(s[i]);
				// Each new character's bits go in front, so the first character ends up in the
				// lowest bits, just above any fill bits.
				sBinary = sBit7 + sBinary;
			}

			//Pad with leading zeros to a whole number of bytes
			while (sBinary.Length % 8 != 0) {
				// Leading zeros only fill the most significant byte and do not move the character
				// bits.
				sBinary = "0" + sBinary;
			}
			
			//one byte for every 8 bits
			bytes = new byte[sBinary.Length / 8];

			// Bytes are cut from the most significant end and stored back to front, so byte 0
			// holds the lowest bits, the first character's.
			int nCounter = bytes.Length - 1;

			//dividing into 8bit intervals
			for (int i = 0; i < sBinary.Length; i+=8)
			{
				sBit7 = sBinary.Substring(i, 8);			
				Byte bI = System.Convert.ToByte(sBit7, 2);				
				bytes[nCounter] = bI;
				--nCounter;
			}			

			//create string to return			
			for(int i=0;i < bytes.Length;i++)
			{
				Byte bUni = bytes[i];
				sPdu = sPdu + bUni.ToString("X2");
			}	  

			return sPdu;
		}

		//*****************************
		//Function: IsUnicodeString
		//Description: Determines whether string contains unicode characters or not
		//*****************************
		private Boolean IsUnicodeString(String s)
		{
			Byte[] bytes = null;
			bytes = System.Text.Encoding.UTF8.GetBytes(s);
            	
			// Any character at or above U+0080 takes two or more UTF-8 bytes, so a differing count
			// means the text cannot go out as 7-bit.
			return s.Length != bytes.Length;                                    	
		}

		//*****************************
		//Function: GetStringAsBinaryString
		//Description: Encodes string into an gsm 7 bit binary encoded collection of bytes
		//*****************************  
		private string GetStringAsBinaryString(string s)
		{
			string sCharVal;
			string sBytesStr = null;
			byte[] bytes = null;
			sCharVal = null;
			sBytesStr = string.Empty;
			bytes = System.Text.Encoding.ASCII.GetBytes(s);			
            	
			for (int i = 0; i < bytes.Length; i++)
			{
				sCharVal = Convert.ToString(bytes[i], 2);
				if (sCharVal.Length == 6) {
					sCharVal = "0" + sCharVal;
				}
				sBytesStr = sBytesStr + sCharVal;
			}

			return sBytesStr;
		}

		//*****************************
		//Function: BinaryStringToHexString
		//Description: Converts a binary stream to an hexadecimal presentation (bytes)
		//*****************************                   
		private string BinaryStringToHexString(string s)
		{
			int nStart;
			string bytes = null;
			string sNextByteString;
			sNextByteString = null;
			nStart = 0;
			int nDiff = 0;
        	
			bytes = string.Empty;
			sNextByteString = string.Empty;

			while (nStart < s.Length) {
				if (nStart + 8 < s.Length) {
					sNextByteString = s.Substring(nStart, 8);
				}
				else {
					nDiff = s.Length - nStart;
					sNextByteString = s.Substring(nStart, nDiff);
				}
				Byte bNextInt = Convert.ToByte(sNextByteString, 2);
				Byte bUni = bNextInt;
				bytes = bytes + bUni.ToString("X2");
				nStart += 8;
			}

			return bytes;
		}

		//*****************************
		//Function: HexStringToBinaryString
		//Description: Converts an hexadecimal stream to an binary array of bytes
		//*****************************         

		private string HexStringToBinaryString(string s)
		{
			String sBinary = null;
			int i, nBytes;
			string sIncomingByte = null;
			int nCurrentBinaryStringLength = 0;

			sBinary = string.Empty;
			sIncomingByte = string.Empty;
			
			for (i = 0; i < s.Length; i = i + 2)
			{
				sIncomingByte = s.Substring(i, 2);
				
				Byte bInt = Byte.Parse(sIncomingByte, System.Globalization.NumberStyles.HexNumber);
				Byte bVal = bInt;
				sBinary = sBinary + Convert.ToString(bVal, 2);
				nCurrentBinaryStringLength = 8 - sBinary.Length;
				for (nBytes = 0; nBytes < nCurrentBinaryStringLength; nBytes++)
				{
					sBinary = "0" + sBinary;
				}
			}

			return sBinary;
		}

		//*****************************
		//Function: EncodeSemiOctets
		//Description: Swaps each pair of digits, completing an odd count with F
		//*****************************   

		private string EncodeSemiOctets(string data)
		{
			int i;
			string EncodedString = null;

			if((data.Length % 2) != 0)
			{
				// Example: "12345" becomes "12345F" and is sent as "2143F5". An empty string gives
				// an empty result.
				data = data + "F"; //complete string with F to nibble the rest of a complete byte as a whole
			}
			EncodedString=string.Empty;
			for(i = 0;i < data.Length;i+=2)
			{
				EncodedString += data.Substring(i+1, 1) + data.Substring(i, 1);
			}
			return EncodedString;
		}
		#region send functions

		//*****************************
		//Function: RequestSendAllMessagesInQueue
		//Description: starts a thread that sends all the messages in the queue to the modem
		//*****************************
		public void RequestSendAllMessagesInQueue()
		{
			if (m_pSendingThread != null && m_pSendingThread.IsAlive)
			{
				// Last process has not finished yet
				return;
			}

			m_pSendingThread = new Thread(new ThreadStart(Send));
			m_pSendingThread.IsBackground = true;
			m_pSendingThread.Start();
		}

		//*****************************
		//Function: GetPortName
		//Description: the serial port of modem number m_nCom: "COM<n>", or the format that the
		//app setting "LorraVelComPortFormat" or the environment variable LORRAVEL_COM_PORT_FORMAT gives
		//*****************************
		private string GetPortName()
		{
			string sFormat = System.Configuration.ConfigurationManager.AppSettings["LorraVelComPortFormat"];
			if (string.IsNullOrEmpty(sFormat))
				sFormat = Environment.GetEnvironmentVariable("LORRAVEL_COM_PORT_FORMAT");
			return string.Format(string.IsNullOrEmpty(sFormat) ? "COM{0}" : sFormat, m_nCom);
		}

		//*****************************
		//Function: SendCommand
		//Description: writes a command to the modem and reads its answer until the expected
		//text (true) or an error (false); a silent modem ends in a TimeoutException
		//*****************************
		private bool SendCommand(string strCommand, string strExpected)
		{
			m_pCommPort.DiscardInBuffer();
			m_pCommPort.Write(EncodeStringToGSMCharset(strCommand));

			StringBuilder sbAnswer = new StringBuilder();
			while (true)
			{
				sbAnswer.Append((char)m_pCommPort.ReadByte());
				string sAnswer = sbAnswer.ToString();
				if (sAnswer.Contains("ERROR"))
				{
					Module1.ODS_BASIC(1, string.Format("SmsSender::SendCommand[{0}] - {1}\n", strCommand.TrimEnd('\r', '\x1A'), sAnswer.Trim()), 0, 0, 0, 0);
					return false;
				}
				if (sAnswer.Contains(strExpected))
					return true;
			}
		}

		//*****************************
		//Function: Send
		//Description: thread body: sends every queued message in PDU mode (AT+CMGF=0, then
		//AT+CMGS=<length>, the prompt "> ", the PDU and Ctrl-Z per part), then raises
		//OnOperationEnded with success only if every part went
		//*****************************
		private void Send()
		{
			e_QS_RESULT eResult = e_QS_RESULT.QS_SUCCESS;
			object[] pMessages;
			lock (m_pMessagesList.SyncRoot)
			{
				pMessages = m_pMessagesList.ToArray();
				m_pMessagesList.Clear();
			}

			try
			{
				if (m_pCommPort == null)
				{
					m_pCommPort = new SerialPort(GetPortName(), 9600, Parity.None, 8, StopBits.One);
					m_pCommPort.ReadTimeout = 10000;
					m_pCommPort.WriteTimeout = 10000;
				}
				if (!m_pCommPort.IsOpen)
					m_pCommPort.Open();

				if (!SendCommand("AT\r", "OK\r") || !SendCommand("AT+CMGF=0\r", "OK\r"))
				{
					eResult = e_QS_RESULT.QS_RESULT_FAILURE;
				}
				else
				{
					foreach (SmsMessage pMessage in pMessages)
					{
						foreach (PduMessage pPdu in GetPdu(pMessage.strPhoneNumber, pMessage.strMessageText))
						{
							if (!SendCommand("AT+CMGS=" + pPdu.nPduLen + "\r", "> ") ||
								!SendCommand(pPdu.sPdu + "\x1A", "OK\r"))
							{
								eResult = e_QS_RESULT.QS_RESULT_FAILURE;
								break;
							}
						}
					}
				}
			}
			catch (Exception ex) when (ex is System.IO.IOException || ex is TimeoutException || ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is ArgumentException)
			{
				Module1.ODS_BASIC(1, string.Format("SmsSender::Send[{0}] - {1}\n", GetPortName(), ex.Message), 0, 0, 0, 0);
				eResult = e_QS_RESULT.QS_RESULT_FAILURE;
			}
			finally
			{
				if (m_pCommPort != null && m_pCommPort.IsOpen)
					m_pCommPort.Close();
			}

			OperationEnded pHandler = OnOperationEnded;
			if (pHandler != null)
				pHandler(this, eResult);
		}

		private  void Unload()
		{
			Loader pLoader = null;

			// The port is closed only if it was created and is still open.
			if(m_pCommPort!=null)
				if(m_pCommPort.IsOpen)
					m_pCommPort.Close();

            pLoader = Loader.Instance();

            pLoader.Unload();
		}


		#endregion

	}
}
