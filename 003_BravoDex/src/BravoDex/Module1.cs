/*
 * Static helpers that work on raw native structs: an HTTP GET path that fills response strings and
 * a fixed error buffer in the client struct, plain field accessors for hardware, camera and server
 * structs, a step-counting waiter, and pointer-level versions of C++ standard-library and Boost
 * routines (char traits, small-buffer strings, error codes and categories, reference counts,
 * destructor chains). SEND_HTTP_REQUEST parks its in-flight HttpWebRequest in a GCHandle slot
 * inside the client struct through setm_ptOldSokDebugEntity, which only retargets a handle that
 * initm_ptOldSokDebugEntity must already have allocated; resetm_ptOldSokDebugEntity frees it. The
 * string routines share one storage rule, used by c_str and tptr: narrow strings with capacity 16
 * or more, and wide strings with capacity 8 or more, live behind _Bx._Ptr; smaller ones sit inline
 * in _Bx.
 */
using System;
using System.Text;
using System.Net;
using System.Runtime.InteropServices;

namespace BravoDex
{
    internal partial class Module1
    {
        /*********** 将其定义为函数，避免过长的宏调用带来的问题**********/
        internal static unsafe e_QSR_RESULT SEND_HTTP_REQUEST(CqhGarnelioHttpClient* _this, string strRequest, ref String strResponse, ref String strHeaderContent, ref String strContentType, uint nTimeOut, s_DebugEntity* pDebugEntity)
        {
            string strUrl = null;
            HttpWebRequest httpWebRequestT = null;
            HttpWebResponse httpWebResponseT = null;
            System.IO.Stream httpWebStreamT = null;
            System.IO.StreamReader httpWebStreamReaderT = null;
            Exception exceptionT = null;
            strUrl = "Http://" + new string((sbyte*)((CqhGarnelioHttpClient*)_this)->m_strServerAddr) + "/" + strRequest;
            // The outputs are cleared before any network work, so every error return below leaves
            // them empty; they are only filled after the body has been fully read.
            strResponse = "";
            strHeaderContent = "";
            strContentType = "";
            httpWebRequestT = (HttpWebRequest)WebRequest.Create(strUrl);
            // The request is stored in the client's GCHandle slot so getm_ptOldSokDebugEntity can
            // reach it while it runs; each return path below points the slot back at null.
            setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, httpWebRequestT);

            httpWebRequestT.Method = "GET";
            // Fixed limits in milliseconds: 3000 for getting the response and 4000 for each read
            // or write on the connection.
            httpWebRequestT.Timeout = 3000;
            httpWebRequestT.ReadWriteTimeout = 4000;
            // The auth header is added as one whole header line taken from the client struct,
            // which is the form that Headers.Add(string) expects.
            if (getm_bAuthRequest(_this))
            {
                httpWebRequestT.Headers.Add(getm_strAuthRequestHead(_this));
            }
            try
            {
                // GetResponse also throws a WebException for HTTP error statuses, so a server
                // error status ends up here and returns QSR_RESULT_SOCKET_ERROR like a network
                // failure.
                httpWebResponseT = (HttpWebResponse)httpWebRequestT.GetResponse();
            }
            catch (Exception esception)
            {
                exceptionT = esception;
                WebException webExceptionT = esception as WebException;
                // The error response carried by a WebException is closed so its connection is
                // handed back.
                if (webExceptionT != null && webExceptionT.Response != null)
                    webExceptionT.Response.Close();
                setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);

                // The message goes into the native 1024-byte buffer; a message of 1024 characters
                // or more leaves that buffer empty.
                setm_strLastErrMsg(_this, exceptionT.Message);

                httpWebRequestT = null;

                return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
            }
            //读HTTP请求返回结果
            try
            {
                httpWebStreamT = httpWebResponseT.GetResponseStream();
            }
            catch (Exception exceptionTe)
            {
                setm_strLastErrMsg(_this, exceptionTe.Message);

                // Each early exit closes what is open so far and clears the handle slot before
                // returning.
                httpWebResponseT.Close();
                httpWebResponseT = null;
                httpWebRequestT = null;
                setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);

                return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
            }
            // A null stream counts as a socket error, but the last-error buffer is left as it was.
            if (httpWebStreamT == null)
            {
                httpWebResponseT.Close();
                httpWebResponseT = null;
                httpWebRequestT = null;
                setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);
                return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
            }
            // Reads on the body stream use the client struct's m_nTimeOut instead of the fixed
            // request limits set above.
            httpWebStreamT.ReadTimeout = ((CqhGarnelioHttpClient*)_this)->m_nTimeOut;
            try
            {
                // The body is decoded with the system default encoding.
                httpWebStreamReaderT = new System.IO.StreamReader(httpWebStreamT, System.Text.Encoding.Default);
            }
            catch (Exception exceptionS)
            {
                setm_strLastErrMsg(_this, exceptionS.Message);
                httpWebStreamT.Close();
                httpWebResponseT.Close();
                httpWebStreamReaderT = null;
                httpWebStreamT = null;
                httpWebResponseT = null;
                httpWebRequestT = null;
                setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);
                return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
            }

            try
            {
                // ReadToEnd blocks until the server closes the body or a read passes the stream
                // timeout; a timeout throws and takes the error path.
                strResponse = httpWebStreamReaderT.ReadToEnd();
            }
            catch (Exception exceptioW)
            {
                setm_strLastErrMsg(_this, exceptioW.Message);

                httpWebStreamT.Close();
                httpWebResponseT.Close();
                httpWebStreamReaderT = null;
                httpWebStreamT = null;
                httpWebResponseT = null;
                httpWebRequestT = null;
                setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);
                return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
            }
            // Content type and the ETag header are copied out only after a full read, so callers
            // see them only together with a body.
            strContentType = httpWebResponseT.ContentType;
            strHeaderContent = httpWebResponseT.GetResponseHeader("ETag");

		    // Close runs from the outermost wrapper inward: reader, then stream, then response;
		    // closing the reader already closes the stream, and closing it a second time does no
		    // harm.
		    httpWebStreamReaderT.Close();
		    httpWebStreamT.Close();
		    httpWebResponseT.Close();
		    httpWebStreamReaderT=null;
		    httpWebStreamT=null;
		    httpWebResponseT=null;
            httpWebRequestT=null;
            setm_ptOldSokDebugEntity((gcroot_HttpWebRequest*)&((CqhGarnelioHttpClient*)_this)->m_ptOldSokDebugEntity, null);
            return e_QSR_RESULT.QSR_RESULT_OK;
        }

        /// <summary>
        /// The whole buffer is zeroed first, so a null message or one that is too long leaves an
        /// empty string. The length check counts UTF-16 characters, so a 1023-character message
        /// fits with its terminator. The ANSI copy is made in unmanaged memory and freed right
        /// after strcpy_s.
        /// </summary>
        internal static unsafe void setm_strLastErrMsg(CqhGarnelioHttpClient* _this, string strError)
        {
            memset((void*)((CqhGarnelioHttpClient*)_this)->m_strLastErrMsg, 0, 1024);
            if (strError != null &&  strError.Length < 1024)
            {
                System.IntPtr iptrT  = Marshal.StringToHGlobalAnsi(strError);
                strcpy_s((sbyte*)((CqhGarnelioHttpClient*)_this)->m_strLastErrMsg, 1024, (sbyte*)iptrT.ToPointer());
                Marshal.FreeHGlobal(iptrT);
            }
        }

        /// <summary>
        /// Returns a pointer into the struct rather than a copy, so its text changes on the next
        /// setm_strLastErrMsg call.
        /// </summary>
        internal static unsafe sbyte* getm_strLastErrMsg(CqhGarnelioHttpClient* _this)
        {
            sbyte* strT = (sbyte*)((CqhGarnelioHttpClient*)_this)->m_strLastErrMsg;
            return strT;
        }

        /// <summary>
        /// Writes the GOP size to a page-3 register: camera models 8185 and 8365 use register 100
        /// and all others use register 21, so nGopSize 25 on another model gives
        /// "setreg?page=3&amp;reg=21&amp;val=25". The result code and the response are discarded.
        /// </summary>
        internal static unsafe void SetImageQuality(CqhGarnelioHttpClient* _this, uint nGopSize, uint nCameraModel)
        {
            string strT = null;
            string strResponse = null;
            if (nCameraModel == 8185u || 
                nCameraModel == 8365u)
            {
                strT = String.Format("setreg?page=3&reg=100&val={0}", nGopSize);
            }
            else
            {
                strT = String.Format("setreg?page=3&reg=21&val={0}", nGopSize);
            }

            strResponse = "";
            SEND_HTTP_REQUEST(_this, strT, ref strResponse, 7500);
        }

        /// <summary>
        /// Allocates a normal GCHandle for t (null is allowed) and writes the handle's value as a
        /// 32-bit int into the first four bytes of the slot. This must run before set, get or
        /// reset, which all rebuild the GCHandle from that int.
        /// </summary>
        internal static unsafe gcroot_HttpWebRequest* initm_ptOldSokDebugEntity(gcroot_HttpWebRequest* a, HttpWebRequest t)
        {
            IntPtr tptrT = (IntPtr)GCHandle.Alloc(t);
            *((int*)a) = (int)tptrT.ToPointer();
            return a;
        }

        /// <summary>
        /// Frees the handle and zeroes the slot; init must run again before the slot can be set or
        /// read.
        /// </summary>
        [System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
        internal static unsafe void resetm_ptOldSokDebugEntity(gcroot_HttpWebRequest* a)
        {
            IntPtr tptrT = new IntPtr(*((int*)a));
            GCHandle ptT = (GCHandle)tptrT;
            ptT.Free();
            *((int*)a) = 0;
        }

        /// <summary>
        /// Retargets the existing handle instead of allocating a new one, so the repeated calls in
        /// SEND_HTTP_REQUEST allocate nothing; setting null releases the request to the GC.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
        internal static unsafe gcroot_HttpWebRequest* setm_ptOldSokDebugEntity(gcroot_HttpWebRequest* a, HttpWebRequest t)
        {
            gcroot_HttpWebRequest* result;
            IntPtr tptrT = new IntPtr(*((int*)a));
            GCHandle ptT = (GCHandle)tptrT;
            ptT.Target = t;

            result = (a);
            return result;
        }

        /// <summary>
        /// Returns the current target, which is null between requests because SEND_HTTP_REQUEST
        /// clears it on every return.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe HttpWebRequest getm_ptOldSokDebugEntity(gcroot_HttpWebRequest* a)
        {
            HttpWebRequest result;
            IntPtr tptrT = new IntPtr(*((int*)a));
            GCHandle gcT = (GCHandle)tptrT;
            result = (HttpWebRequest)gcT.Target;
			return result;
        }

        /// <summary>
        /// Placement form: hands back the address it was given and ignores the size; the matching
        /// delete does nothing.
        /// </summary>
        internal static unsafe void* @new(uint __unnamed000, void* _Where)
        {
            void* _Ptr = _Where;

            return _Ptr;
        }

        internal static unsafe void delete(void* A_0, void* A_1)
        {
        }

        /// <summary>
        /// Both hardware accessors return pointers into the struct's own buffers, not copies.
        /// </summary>
        internal static unsafe sbyte* GetHardwareMacAddress(CqhHardware* _this)
        {
            sbyte* result;
            result = ((sbyte*)((CqhHardware*)_this)->macAddress);
            return result;
        }

        internal static unsafe sbyte* CqhHardware_GetHostName(CqhHardware* _this)
        {
            sbyte* result;
            result = ((sbyte*)((CqhHardware*)_this)->szHostName);
            return result;
        }

        internal static unsafe void setm_eResult(CqhHardware.Message* _this, e_QSR_RESULT eResult)
        {
            ((CqhHardware.Message*)_this)->m_eResult = ((e_QSR_RESULT)(eResult));
        }

        /// <summary>
        /// Frees the debug entity at most once: the pointer is nulled afterwards, so a second call
        /// does nothing.
        /// </summary>
        internal static unsafe void CqhGarnelioPanoramicServer_deletem_ptGarnelioDebugEntity(CqhGarnelioPanoramicServer* _this)
        {
            if (((CqhGarnelioPanoramicServer*)_this)->m_ptGarnelioDebugEntity != null)
            {
                delete_GarnelioDebugEntity(((CqhGarnelioPanoramicServer*)_this)->m_ptGarnelioDebugEntity);
                ((CqhGarnelioPanoramicServer*)_this)->m_ptGarnelioDebugEntity = (null);
            }
        }

        /// <summary>
        /// Returns true without reading either argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool SetResolution(CqhGarnelioPanoramicServer* _this, s_QSR_VideoRequest* pVideoRequest)
		{
            bool result = true;

		    return result;
        }

        /// <summary>
        /// _N counts wide characters and is doubled into bytes, so _N = 5 copies 10 bytes; wmemmove
        /// below does the same for ranges that may overlap.
        /// </summary>
        internal static unsafe char* wmemcpy( char* _S1,  char* _S2, uint _N)
        {
            char* result = (char*)memcpy((void*)_S1, (void*)_S2, _N * sizeof(char)); 
            return result;
        }

        internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
        {
            char* result = (char*)memmove((void*)_S1, (void*)_S2, _N * sizeof(char));
            return result;
        }

        /// <summary>
        /// Largest uint, used as the "no position" or "all the rest" count; _Npos64 is the long
        /// counterpart.
        /// </summary>
        internal static uint _Npos()
        {
            uint result = 4294967295u;

            return result;
        }

        internal static long _Npos64()
        {
            long result = 9223372036854775807;

            return result;
        }

        /// <summary>
        /// A zero count returns the destination without calling into memmove or memcpy, so a
        /// zero-length request never touches either pointer.
        /// </summary>
        internal static unsafe char* _Move(char* _First1, char* _First2, uint _Count)
        {
            char* result;
            if (_Count == 0)
                result = (_First1);
            else
                result = wmemmove((_First1), (_First2), _Count);
            return result;
        }

        internal static unsafe char* _Copy(char* _First1, char* _First2, uint _Count)
        {
            char* result;
            if (_Count == 0)
                result = (_First1);
            else
                result = wmemcpy((_First1), (_First2), _Count);
            return result;
        }

        /// <summary>
        /// Copies one UTF-16 code unit through ushort pointers.
        /// </summary>
        internal static unsafe void _Assign(char* _Left, char* _Right)
        {
            *(((ushort*)_Left)) = *(((ushort*)_Right));
        }

        /// <summary>
        /// Returns memcmp's sign for the first _Count bytes, and 0 when the count is zero.
        /// </summary>
        internal static unsafe int _Compare(sbyte* _First1, sbyte* _First2, uint _Count)
        {
            int result;
            if (_Count == 0)
                result = (0);
            else
                result = memcmp((void*)_First1, (void*)_First2, _Count);
            return result;
        }

        /// <summary>
        /// An empty string is detected from its first byte before strlen runs.
        /// </summary>
        internal static unsafe uint _Length(sbyte* _First)
        {
            int result;
            if (*(_First) == 0)
                result = (0);
            else
                result = (int)strlen(_First);
            return (uint)result;
        }

        internal static unsafe sbyte* _Copy(sbyte* _First1, sbyte* _First2, uint _Count)
        {
            sbyte* result;
            if (_Count == 0)
                result = (_First1);
            else
                result = (sbyte*)memcpy((void*)_First1, (void*)_First2, _Count);
            return result;
        }

        internal static unsafe sbyte* _Move(sbyte* _First1, sbyte* _First2, uint _Count)
        {
            sbyte* result;
            if (_Count == 0)
                result = (_First1);
            else
                result = (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
            return result;
        }

        /// <summary>
        /// Sets _Count bytes to _Ch and returns _First.
        /// </summary>
        internal static unsafe sbyte* _Fill(sbyte* _First, uint _Count, sbyte _Ch)
        {
            sbyte* result = (sbyte*)memset((void*)_First, _Ch, _Count);
            return result;
        }

        internal static unsafe void _Assign(sbyte* _Left, sbyte* _Right)
        {
            *_Left = *_Right;
        }

        /// <summary>
        /// Compares single characters, not strings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool _Eq(sbyte* _Left, sbyte* _Right)
        {
            bool result;
            if (*(_Left) == *(_Right))
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Keeps only the low byte of the int, so 321 becomes 65.
        /// </summary>
        internal static unsafe sbyte _Meta_to_char(int* _Meta)
        {
            sbyte result = (sbyte)(*_Meta);
            return result;
        }

        /// <summary>
        /// Going through byte maps high characters to 128..255 rather than negatives, so byte 0xFF
        /// gives 255 and never equals the end marker -1 from _Meta_min.
        /// </summary>
        internal static unsafe int _Char_to_meta(sbyte* _Ch)
        {
            int result = (byte)(*_Ch);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool _Meta_eq(int* _Left, int* _Right)
        {
            bool result;
            if (*_Left == *_Right)
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Any value other than the end marker comes back unchanged; the end marker -1 becomes 0,
        /// because _Meta_min is -1 and not 0. So 65 gives 65 and -1 gives 0.
        /// </summary>
        internal static unsafe int _Meta_ast(int* _Meta)
        {
            int result;
            if (*_Meta != _Meta_min())
                result = *_Meta;
            else
            {
                if (_Meta_min() == 0)
                    result = 1;
                else
                    result = 0;
            }
            return result;
        }

        internal static int _Meta_min()
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// An empty proxy has no container and no iterators linked to it.
        /// </summary>
        internal static unsafe std._Container_proxy* _Container_proxy_ctor(std._Container_proxy* _this)
        {
            ((std._Container_proxy*)_this)->_Mycont = (null);
            ((std._Container_proxy*)_this)->_Myfirstiter = (null);
            return _this;
        }

        internal static unsafe std._Iterator_base12* _Iterator_base12_ctor(std._Iterator_base12* _this)
        {
            ((std._Iterator_base12*)_this)->_Myproxy = (null);
            ((std._Iterator_base12*)_this)->_Mynextiter = (null);

            return _this;
        }

        /// <summary>
        /// Detaches the iterator from its container by clearing only the proxy; the next-iterator
        /// link stays as it was.
        /// </summary>
        internal static unsafe void _Orphan_me(std._Iterator_base12* _this)
        {
            ((std._Iterator_base12*)_this)->_Myproxy = (null);
        }

        /// <summary>
        /// Returns the address sizeof(int) bytes into the iterator, where the code expects the
        /// next-iterator link to sit right after the proxy pointer.
        /// </summary>
        internal static unsafe std._Iterator_base12** _Getpnext(std._Iterator_base12* _this)
        {
            std._Iterator_base12** result;
            result = ((std._Iterator_base12**)((uint)_this + sizeof(int)));
            return result;
        }

        /// <summary>
        /// Error types are torn down by walking up their bases: runtime_error runs the exception
        /// destructor.
        /// </summary>
        internal static unsafe void runtime_error_dtor(std.runtime_error* _this)
        {
            exception_dtor((std.exception*)_this);
        }

        internal static unsafe s_DebugEntity* getm_ptDebugEntity(CqhCamera* _this)
        {
            s_DebugEntity* result;
            result = (((CqhCamera*)_this)->m_ptDebugEntity);
            return result;
        }

        /// <summary>
        /// Millisecond budget and step length are stored as given; the time spent starts at zero.
        /// </summary>
        internal static unsafe PeriodicWaiter* PeriodicWaiter_ctor(PeriodicWaiter* _this, uint overallMillis, uint stepMillis)
        {
            ((PeriodicWaiter*)_this)->m_nOverallMillis = (int)overallMillis;
            ((PeriodicWaiter*)_this)->m_nStepMillis = (int)stepMillis;
            ((PeriodicWaiter*)_this)->m_nPassedMillis = (0);
            return _this;
        }

        /// <summary>
        /// Time is counted in whole steps, not measured: each call sleeps one step and adds the
        /// step length.
        /// </summary>
        internal static unsafe void WaitForNext(PeriodicWaiter* _this)
        {
            Sleep((uint)((PeriodicWaiter*)_this)->m_nStepMillis);
            ((PeriodicWaiter*)_this)->m_nPassedMillis = ((PeriodicWaiter*)_this)->m_nPassedMillis + ((PeriodicWaiter*)_this)->m_nStepMillis;
        }

        /// <summary>
        /// With 1000 overall and a 300 step, three waits give 900 (not timed out) and a fourth
        /// gives 1200 (timed out), so a wait loop can run past the budget by up to one step.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsTimedOut(PeriodicWaiter* _this)
        {
            bool result;
            if( (uint)(((PeriodicWaiter*)_this)->m_nPassedMillis) >= (uint)(((PeriodicWaiter*)_this)->m_nOverallMillis))
                result = (true);
            else
                result = (false);
            return result;
        }

        internal static unsafe uint getm_nPassedMillis(PeriodicWaiter* _this)
        {
            uint result;
            result = (uint)(((PeriodicWaiter*)_this)->m_nPassedMillis);
			return result;
        }

        /// <summary>
        /// Returns a pointer to the struct's CPU id bytes, not a copy.
        /// </summary>
        internal static unsafe byte* GetHardwareCPUId(CqhHardware* _this)
        {
            byte* result;
            result = (byte*)(((CqhHardware*)_this)->CpuID);
            return result;
        }

        /// <summary>
        /// The locale takes its implementation pointer from _Init(true).
        /// </summary>
        internal static unsafe std.locale* locale_ctor(std.locale* _this)
        {
            ((std.locale*)_this)->_Ptr = _Init(true);
            return _this;
        }

        /// <summary>
        /// Categories are compared by address, so two categories are equal only when they are the
        /// same object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool _Is_equal_to(std.error_category* _this, std.error_category* _Right)
        {
            bool result;
            if (_this == _Right)
                result = (true);
            else
                result = (false);
            return result;
        }

        /// <summary>
        /// Returns the stored numeric value of the error code.
        /// </summary>
        internal static unsafe int message_error_code(std.error_code* _this)
        {
            int result;
            result = (((std.error_code*)_this)->_Myval);
            return result;
        }

        internal static unsafe std.error_category* std_error_config_error_code_message_error_category(std.error_code* _this)
        {
            std.error_category* result;
            result = (((std.error_code*)_this)->_Mycat);
            return result;
        }

        /// <summary>
        /// Fills in value and category and returns the same object for chaining.
        /// </summary>
        internal static unsafe std.error_condition* base_error_condition_error_condition_std_error_condition(
            std.error_condition* _this, int _Val, std.error_category* _Cat)
        {
            ((std.error_condition*)_this)->_Myval = (_Val);
            ((std.error_condition*)_this)->_Mycat = (_Cat);
            return _this;
        }

        internal static unsafe int message_error_condition(std.error_condition* _this)
        {
            int result;
            result = (((std.error_condition*)_this)->_Myval);
            return result;
        }

        internal static unsafe std.error_category* std_error_transition_error_condition_message_error_category(std.error_condition* _this)
        {
            std.error_category* result;
            result = (((std.error_condition*)_this)->_Mycat);
            return result;
        }

        /// <summary>
        /// Conditions are equal only when both the category object and the numeric value match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool base_error_condition_base_error_operator_eq_equal_std_error_condition(
            std.error_condition* _this, std.error_condition* _Right)
        {
            bool result;
            if((_Is_equal_to((std_error_transition_error_condition_message_error_category(_this)), 
					std_error_transition_error_condition_message_error_category(_Right))) && 
				(message_error_condition(_this)) == (message_error_condition(_Right)))
                result = (true);
            else
                result = (false);
            return result;
        }

        /// <summary>
        /// Fills _Ec with the given category and value and returns _Ec.
        /// </summary>
        internal static unsafe std.error_condition* _System_error_code_ctor_std_error_condition(
            std.error_category* _Cat, std.error_condition* _Ec, int _Errval)
        {
            base_error_condition_error_condition_std_error_condition(_Ec, _Errval, _Cat);
            return _Ec;
        }

        /// <summary>
        /// Matches an error code against a category and value: same category object and same
        /// number.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool base_error_condition_base_error_operator_eq_equal_std_error_code(
            std.error_category* _this, std.error_code* _Code, int _Errval)
        {
            bool result;
            if( (_Is_equal_to(_this, (std_error_config_error_code_message_error_category(_Code)))) && 
				(message_error_code(_Code)) == _Errval)
                result = (true);
            else
                result = (false);
            return result;
        }

        internal static unsafe void system_error_dtor(std.system_error* _this)
        {
            runtime_error_dtor((std.runtime_error*)_this);
        }

        internal static unsafe void _Generic_error_category_dtor(std._Generic_error_category* _this)
        {
            error_category_dtor((std.error_category*)_this);
        }

        internal static unsafe void _Iostream_error_category_dtor(std._Iostream_error_category* _this)
        {
            _Generic_error_category_dtor((std._Generic_error_category*)_this);
        }

        /// <summary>
        /// When _Winerror_map gives a non-null result for the value, the condition is built with
        /// _Winerror_category; otherwise it uses _Syserror_category. The value itself is kept
        /// either way.
        /// </summary>
        internal static unsafe std.error_condition* _System_error_category_default_error_condition(
            std._System_error_category* _this, std.error_condition* _Err, int _Errval)
        {
            std.error_condition* result;
            if ((_Winerror_map(_Errval)) != null)			
                result = (_System_error_code_ctor_std_error_condition(_Winerror_category(), _Err, _Errval));

            else			
                result = (_System_error_code_ctor_std_error_condition(_Syserror_category(), _Err, _Errval));

            return result;
        }

        internal static unsafe void _System_error_category_dtor(std._System_error_category* _this)
        {
            _Generic_error_category_dtor((std._Generic_error_category*)_this);
        }

        /// <summary>
        /// ios_base failure teardown runs the system_error, runtime_error and exception destructors
        /// in turn.
        /// </summary>
        internal static unsafe void failure_dtor(std.ios_base.failure* _this)
        {
            system_error_dtor((std.system_error*)_this);
        }

        /// <summary>
        /// These do no work: the constructor, the assignment and _Doraise all return or exit
        /// without touching any fields.
        /// </summary>
        internal static unsafe std._Ignore* _Ignore_ctor(std._Ignore* _this)
        {
            return _this;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static unsafe std._Nil* operator_assign(std._Nil* _this, std._Nil* _Right)
        {
            return _this;
        }

        internal static unsafe void _Doraise(std.exception* _this)
        {
        }

        /// <summary>
        /// Drops one strong reference when a counter is attached; an empty count does nothing.
        /// </summary>
        internal static unsafe void boost_detail_shared_count_dtor(boost.detail.shared_count* _this)
        {
            if (((boost.detail.shared_count*)_this)->pi_ != null)
                boost_detail_sp_counted_base_release(((boost.detail.shared_count*)_this)->pi_);
        }

        /// <summary>
        /// Nothing changes when both sides already share one counter. Otherwise the new counter
        /// gains a reference before the old one loses its own, and then the pointer is switched.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static unsafe boost.detail.shared_count* operator_assign(boost.detail.shared_count* _this, boost.detail.shared_count* r)
        {
            if (((boost.detail.shared_count*)r)->pi_ != ((boost.detail.shared_count*)_this)->pi_)
            {
                if (((boost.detail.shared_count*)r)->pi_ != null) 
                    boost_detail_sp_counted_base_add_ref_copy(((boost.detail.shared_count*)r)->pi_);
                if (((boost.detail.shared_count*)_this)->pi_ != null)
                    boost_detail_sp_counted_base_release(((boost.detail.shared_count*)_this)->pi_);
                ((boost.detail.shared_count*)_this)->pi_ = ((boost.detail.shared_count*)r)->pi_;
            }
            return _this;
        }

        /// <summary>
        /// Takes r's counter and adds a weak reference to it when it is non-null.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static unsafe boost.detail.weak_count* operator_assign(boost.detail.weak_count* _this, boost.detail.weak_count* r)
        {
            ((boost.detail.weak_count*)_this)->pi_ = ((boost.detail.weak_count*)r)->pi_;
            if (((boost.detail.weak_count*)_this)->pi_ != null) 
                boost_detail_sp_counted_base_weak_add_ref(((boost.detail.weak_count*)_this)->pi_);
            return _this;
        }

        internal static unsafe void boost_bad_weak_ptr_dtor(boost.bad_weak_ptr* _this)
        {
            exception_dtor((std.exception*)_this);
        }

        /// <summary>
        /// Takes its arguments by value and does nothing.
        /// </summary>
        internal static void boost_detail_sp_ms_deleter_destroy(boost.detail.sp_any_pointer _this, 
            boost.detail.sp_any_pointer _p, boost.detail.sp_any_pointer _initialized)
        {
        }

        /// <summary>
        /// Format errors of each kind go through format_error down to the exception destructor.
        /// </summary>
        internal static unsafe void format_error_dtor(boost.io.format_error* _this)
        {
            exception_dtor((std.exception*)_this);
        }

        internal static unsafe void bad_format_string_dtor(boost.io.bad_format_string* _this)
        {
            format_error_dtor((boost.io.format_error*)_this);
        }

        internal static unsafe void too_few_args_dtor(boost.io.too_few_args* _this)
        {
            format_error_dtor((boost.io.format_error*)_this);
        }

        internal static unsafe void too_many_args_dtor(boost.io.too_many_args* _this)
        {
            format_error_dtor((boost.io.format_error*)_this);
        }

        /// <summary>
        /// Assigning from a C string goes through assign, and += appends the whole right-hand
        /// string.
        /// </summary>
        internal static unsafe std.basic_string* operator_assign(std.basic_string* _this, sbyte* _Ptr)
        {
            std.basic_string* result = assign(_this, _Ptr);
            return result;
        }

        internal static unsafe std.basic_string* operator_add_assign(std.basic_string* _this, std.basic_string* _Right)
        {
            std.basic_string* result = append(_this, _Right);
            return result;
        }

        /// <summary>
        /// Reads the text through the string's _String_val part.
        /// </summary>
        internal static unsafe sbyte* c_str(std.basic_string* _this)
        {
            sbyte* result = c_str((std._String_val*)_this);
            return result;
        }

        /// <summary>
        /// A new refcount_ptr holds no container.
        /// </summary>
        internal static unsafe boost.exception_detail.refcount_ptr* refcount_ptr_ctor(boost.exception_detail.refcount_ptr* _this)
        {
            ((boost.exception_detail.refcount_ptr*)_this)->m_data = (null);
            return _this;
        }

        internal static unsafe void refcount_ptr_dtor(boost.exception_detail.refcount_ptr* _this)
        {
            refcount_ptr_release(_this);
        }

        /// <summary>
        /// Copy-assignment adopts x's container through refcount_ptr_adopt, which manages the
        /// counts.
        /// </summary>
        internal static unsafe boost.exception_detail.refcount_ptr* refcount_ptr_assign(boost.exception_detail.refcount_ptr* _this, boost.exception_detail.refcount_ptr* x)
        {
            refcount_ptr_adopt(_this, ((boost.exception_detail.refcount_ptr*)x)->m_data);
            return _this;
        }

        internal static unsafe boost.exception_detail.error_info_container* refcount_ptr_get(boost.exception_detail.refcount_ptr* _this)
        {
            return ((boost.exception_detail.refcount_ptr*)_this)->m_data;
        }

        /// <summary>
        /// Destroying an optional runs optional_base_destroy through the base destructor.
        /// </summary>
        internal static unsafe void boost_optional_dtor(boost.optional* _this)
        {
            optional_base_dtor((boost.optional_detail.optional_base*)_this);
        }

        /// <summary>
        /// Iterator teardown walks the base chain: string iterator, const iterator, _Iterator012,
        /// then _Iterator_base12; the wide iterators follow the same path.
        /// </summary>
        internal static unsafe void _String_iterator_dtor(std._String_iterator* _this)
        {
            _String_const_iterator_dtor((std._String_const_iterator*)_this);
        }

        internal static unsafe void _String_const_iterator_dtor(std._String_const_iterator* _this)
        {
            _Iterator012_dtor((std._Iterator012*)_this);
        }

        internal static unsafe void _Wstring_iterator_dtor(std._Wstring_iterator* _this)
        {
            _Wstring_const_iterator_dtor((std._Wstring_const_iterator*)_this);
        }

        /// <summary>
        /// Iterator assignment only copies the _Iterator_base12 part.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static unsafe std._Iterator012* operator_assign(std._Iterator012* _this, std._Iterator012* _Right)
        {
            _Iterator_base12_assign((std._Iterator_base12*)_this, (std._Iterator_base12*)_Right);
            return _this;
        }

        internal static unsafe void _Iterator012_dtor(std._Iterator012* _this)
        {
            _Iterator_base12_dtor((std._Iterator_base12*)_this);
        }

        internal static unsafe void _Wstring_const_iterator_dtor(std._Wstring_const_iterator* _this)
        {
            _Witerator012_dtor((std._Witerator012*)_this);
        }

        internal static unsafe void _Witerator012_dtor(std._Witerator012* _this)
        {
            _Iterator_base12_dtor((std._Iterator_base12*)_this);
        }

        /// <summary>
        /// Appends all of _Right: offset 0 with count npos, which the four-argument overload cuts
        /// down to what _Right holds.
        /// </summary>
        internal static unsafe std.basic_string* append(std.basic_string* _this, std.basic_string* _Right)
        {
            std.basic_string* result = append(_this, _Right, (uint)0, npos);
            return result;
        }

        /// <summary>
        /// Appends _Count copies of _Ch at the end.
        /// </summary>
        internal static unsafe std.basic_string* append(std.basic_string* _this, uint _Count, sbyte _Ch)
        {
            // Length guard: (uint)((int)npos - size) is the room left, so for size 10 this is
            // 4294967285, and a count at least that large goes to _Xlen.
            if ((uint)((int)npos - ((std._String_val*)_this)->_Mysize) <= _Count)
                _Xlen(_this);

            if (0 < _Count)
            {
                uint _Newsize = (uint)(((std._String_val*)_this)->_Mysize) + _Count;

                // _Grow returns false only for a new size of zero, so the fill and the end marker
                // are written only when the string is not empty.
                if (_Grow(_this, _Newsize, false))
                {
                    _Chassign(_this, (uint)(((std._String_val*)_this)->_Mysize), _Count, _Ch);
                    _Eos(_this, _Newsize);
                }
            }
            std.basic_string* result = _this;
            return result;
        }

        internal static unsafe uint size(std.basic_string* _this)
        {
            uint result = (uint)(((std._String_val*)_this)->_Mysize);
			return result;
        }

        /// <summary>
        /// Growing through this overload pads with zero bytes.
        /// </summary>
        internal static unsafe void resize(std.basic_string* _this, uint _Newsize)
        {
            resize(_this, _Newsize, 0);
        }

        internal static unsafe std.char_allocator_base* char_allocator_base_ctor(std.char_allocator_base* _this)
        {
            return _this;
        }

        internal static unsafe std.char_allocator* get_char_allocator(std.char_allocator_owner* _this, std.char_allocator* _Result)
        {
            char_allocator_ctor(_Result);
            return _Result;
        }

        /// <summary>
        /// Chooses between heap and inline storage: capacity 16 or more reads the pointer in _Bx,
        /// and capacity 15 or less reads the bytes stored inside _Bx.
        /// </summary>
        internal static unsafe sbyte* c_str(std._String_val* _this)
        {
            sbyte* result;
            if(16 <= (uint)(((std._String_val*)_this)->_Myres))
                result = (((std._String_val*)_this)->_Bx._Ptr);
            else
			{
                result = (sbyte*)&((std._String_val*)_this)->_Bx;
			}
            return result;
        }

        /// <summary>
        /// Wide size is counted in characters, not bytes.
        /// </summary>
        internal static unsafe uint size(std.basic_wstring* _this)
        {
            uint result = (uint)(((std._Wstring_val*)_this)->_Mysize);
            return result;
        }

        internal static unsafe std.wchar_allocator_base* wchar_allocator_base_ctor(std.wchar_allocator_base* _this)
        {
            return _this;
        }

        internal static unsafe std.wchar_allocator* get_wchar_allocator(std.wchar_allocator_owner* _this, std.wchar_allocator* _Result)
        {
            wchar_allocator_ctor(_Result);
            return _Result;
        }

        /// <summary>
        /// The wide string follows the same rule with a limit of 8 characters, which matches the 16
        /// inline bytes.
        /// </summary>
        internal static unsafe char* c_str(std._Wstring_val* _this)
        {
            char* result;
            if(8 <= (uint)(((std._Wstring_val*)_this)->_Myres))
                result = (((std._Wstring_val*)_this)->_Bx._Ptr);
            else
            {
                result = (char*)&((std._Wstring_val*)_this)->_Bx;
            }
            return result;
        }

        /// <summary>
        /// Drops the reference to the current container, stores px and then takes a reference on
        /// it.
        /// </summary>
        internal static unsafe void refcount_ptr_adopt(boost.exception_detail.refcount_ptr* _this, boost.exception_detail.error_info_container* px)
        {
            refcount_ptr_release(_this);
            ((boost.exception_detail.refcount_ptr*)_this)->m_data = (px);
            refcount_ptr_add_ref(_this);
        }

        internal static unsafe void optional_base_dtor(boost.optional_detail.optional_base* _this)
        {
            optional_base_destroy(_this);
        }

        /// <summary>
        /// A stream position starts at offset _Off with the other two fields set to zero.
        /// </summary>
        internal static unsafe std.fpos* streampos_ctor(std.fpos* _this, long _Off)
        {
            ((std.fpos*)_this)->@off = (_Off);
            ((std.fpos*)_this)->st = (0);
            ((std.fpos*)_this)->state = (0);
            return _this;
        }

        /// <summary>
        /// String and container value destructors all end in _Container_base12_dtor.
        /// </summary>
        internal static unsafe void _String_val_dtor(std._String_val* _this)
        {
            _Container_base12_dtor((std._Container_base12*)_this);
        }

        internal static unsafe void _Wstring_val_dtor(std._Wstring_val* _this)
        {
            _Container_base12_dtor((std._Container_base12*)_this);
        }

        /// <summary>
        /// Copies the iterator base and then the raw character pointer.
        /// </summary>
        internal static unsafe std._String_const_iterator* _String_const_iterator_ctor(std._String_const_iterator* _this, std._String_const_iterator* _Right)
        {
            _Iterator012_ctor((std._Iterator012*)_this, (std._Iterator012*)_Right);
            ((std._String_const_iterator*)_this)->_Ptr = ((std._String_const_iterator*)_Right)->_Ptr;
            return _this;
        }

        internal static unsafe void _Container_val_dtor(std._Container_val* _this)
        {
            _Container_base12_dtor((std._Container_base12*)_this);
        }

        /// <summary>
        /// Copying an iterator goes through _Iterator_base12_copy.
        /// </summary>
        internal static unsafe std._Iterator012* _Iterator012_ctor(std._Iterator012* _this, std._Iterator012* _Right)
        {
            _Iterator_base12_copy((std._Iterator_base12*)_this, (std._Iterator_base12*)_Right);
            return _this;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static unsafe std._Witerator012* operator_assign(std._Witerator012* _this, std._Witerator012* _Right)
        {
            _Iterator_base12_assign((std._Iterator_base12*)_this, (std._Iterator_base12*)_Right);
            return _this;
        }

        /// <summary>
        /// Appends up to _Count characters of _Right, starting at _Roff. With this "ab", right
        /// "xyz", offset 1 and count npos, the count is cut to 2 and the result is "abyz" with size
        /// 4.
        /// </summary>
        internal static unsafe std.basic_string* append(std.basic_string* _this, std.basic_string* _Right, uint _Roff, uint _Count)
        {
			uint _Num = size(_Right);
			// An offset past the end of _Right goes to _Xran; an offset equal to the size is
			// allowed and appends nothing.
			if (_Num < _Roff)
			{
				_Xran(_this);
			}

			_Num = size(_Right) - _Roff;
			if (_Num < _Count)
			{
				_Count = _Num;
			}

			// Same room check as the fill append, using the count after it has been cut down.
			if((uint)((int)npos - ((std._String_val*)_this)->_Mysize) <= _Count)
			{
				_Xlen(_this);
			}

			if (0 < _Count)
			{
				uint _Num1 = (uint)(((std._String_val*)_this)->_Mysize) + _Count;

				if(_Grow(_this, _Num1, false))
				{
                    // Characters are written just past the current end through tptr, then _Eos
                    // sets the new size and the terminator.
                    _Copy(tptr((std._String_val*)_this) + ((std._String_val*)_this)->_Mysize, c_str((std._String_val*)_Right) + _Roff, _Count);
					_Eos(_this, _Num1);
                }
            }

            return _this;
        }

        /// <summary>
        /// Replaces the contents with up to _Count characters of _Right from _Roff, after the same
        /// range check as append.
        /// </summary>
        internal static unsafe std.basic_string* assign(std.basic_string* _this, std.basic_string* _Right, uint _Roff, uint _Count)
        {
            if (size(_Right) < _Roff)
                _Xran(_this);

            uint _Num = size(_Right) - _Roff;
            if (_Count < _Num)
                _Num = _Count;

            // Assigning a string to itself trims in place: "hello" with offset 1 and count 3 is
            // cut at 4 to "hell", then its first character is removed, giving "ell".
            if (_this == _Right)
            {
                erase(_this, _Roff + _Num);
                erase(_this, 0, _Roff);
            }
            else if (_Grow(_this, _Num, false))
            {
                _Copy(tptr((std._String_val*)_this), c_str((std._String_val*)_Right) + _Roff, _Num);
                _Eos(_this, _Num);
            }
            return _this;
        }

        /// <summary>
        /// Cuts the string at _Off; _Off equal to the size leaves it as it is, and a larger one
        /// goes to _Xran.
        /// </summary>
        internal static unsafe std.basic_string* erase(std.basic_string* _this, uint _Off)
        {
            if(size(_this) < _Off)
                _Xran(_this);

            _Eos(_this, _Off);

            return _this;
        }

        /// <summary>
        /// Shrinking moves only the end marker; growing appends the missing number of _Ch.
        /// </summary>
        internal static unsafe void resize(std.basic_string* _this, uint _Newsize, sbyte _Ch)
        {
            if(_Newsize <= size(_this))
            {
                _Eos(_this, _Newsize);
            }
            else
            {
                append(_this, _Newsize - size(_this), _Ch);
            }
        }

        /// <summary>
        /// Prepares room for _Newsize characters and returns true when the caller should then copy
        /// and set the end, which is whenever the size is not zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool _Grow(std.basic_string* _this, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
        {
            if(_Max_size(_this) < _Newsize)
                _Xlen(_this);

            // When capacity is short, the new size and the current length are passed to _Copy on
            // the string object, so the current characters are kept.
            if((uint)(((std._String_val*)_this)->_Myres) < _Newsize)
                _Copy(_this, _Newsize, (uint)(((std._String_val*)_this)->_Mysize));
            else if(_Trim && _Newsize < 16)
            {
                // A trim request below 16 keeps the smaller of new size and current size and
                // passes it to _Tidy; a new size of zero without trimming just empties the string.
                uint _Tsize;
                if(_Newsize < (uint)(((std._String_val*)_this)->_Mysize))
                    _Tsize = _Newsize;
                else
                    _Tsize = (uint)(((std._String_val*)_this)->_Mysize);
                _Tidy(_this, true, _Tsize);
            }
            else if(_Newsize == 0)
                _Eos(_this, 0);

            return 0U < _Newsize;
        }

        /// <summary>
        /// The allocator constructor only runs its base constructor, which does nothing.
        /// </summary>
        internal static unsafe std.char_allocator* char_allocator_ctor(std.char_allocator* _this)
        {
            char_allocator_base_ctor((std.char_allocator_base*)_this);
            return _this;
        }

        /// <summary>
        /// Frees through the base allocator with the same pointer and count.
        /// </summary>
        internal static unsafe void deallocate(std.char_allocator* _this, sbyte* _Ptr, uint _Count)
        {
            deallocate((std.char_allocator_base*)_this, _Ptr, _Count);
        }

        /// <summary>
        /// Same storage choice as c_str, used where the code writes into the buffer.
        /// </summary>
        internal static unsafe sbyte* tptr(std._String_val* _this)
        {
            sbyte* result;
            if(16 <= (uint)(((std._String_val*)_this)->_Myres))
                result = (((std._String_val*)_this)->_Bx._Ptr);
            else
			{
                result = (sbyte*)&((std._String_val*)_this)->_Bx;
			}
            return result;
        }

        /// <summary>
        /// Wide version of assign, with the same range check, clamping and self-assignment trim as
        /// the narrow one.
        /// </summary>
        internal static unsafe std.basic_wstring* assign(std.basic_wstring* _this, std.basic_wstring* _Right, uint _Roff, uint _Count)
        {
            if (size(_Right) < _Roff)
                _Xran(_this);

            uint _Num = size(_Right) - _Roff;
            if (_Count < _Num)
                _Num = _Count;

            if (_this == _Right)
            {
                erase(_this, _Roff + _Num);
                erase(_this, 0, _Roff);
            }
            else if (_Grow(_this, _Num, false))
            {
                _Copy(tptr((std._Wstring_val*)_this), c_str((std._Wstring_val*)_Right) + _Roff, _Num);
                _Eos(_this, _Num);
            }
            return _this;
        }

        /// <summary>
        /// Wide erase cuts at _Off after the same range check as the narrow one.
        /// </summary>
        internal static unsafe std.basic_wstring* erase(std.basic_wstring* _this, uint _Off)
        {
            if(size(_this) < _Off)
                _Xran(_this);

            _Eos(_this, _Off);

            return _this;
        }

        /// <summary>
        /// Wide version of _Grow; the inline limit for trimming is 8 characters instead of 16.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool _Grow(std.basic_wstring* _this, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
        {
            if(_Max_size(_this) < _Newsize)
                _Xlen(_this);

            if((uint)(((std._Wstring_val*)_this)->_Myres) < _Newsize)
                _Copy(_this, _Newsize, (uint)(((std._Wstring_val*)_this)->_Mysize));
            else if(_Trim && _Newsize < 8)
            {
                uint _Tsize;
                if(_Newsize < (uint)(((std._Wstring_val*)_this)->_Mysize))
                    _Tsize = _Newsize;
                else
                    _Tsize = (uint)(((std._Wstring_val*)_this)->_Mysize);
                _Tidy(_this, true, _Tsize);
            }
            else if(_Newsize == 0)
                _Eos(_this, 0);

            return 0U < _Newsize;
        }

        /// <summary>
        /// The wide allocator constructor only runs its base constructor.
        /// </summary>
        internal static unsafe std.wchar_allocator* wchar_allocator_ctor(std.wchar_allocator* _this)
        {
            wchar_allocator_base_ctor((std.wchar_allocator_base*)_this);
            return _this;
        }
    }
}
