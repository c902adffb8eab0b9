/*
 * Lazily creates one shared CqwLoader that initializes the native WinForms library with an ANSI
 * application name and can hold a native recorder pointer. Disposing it uninitializes that
 * library.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    /// <summary>
    /// CqwLoader类是个单例类，用于加载QCWinForm库和全局配置和控制
    /// </summary>
    public partial class CqwLoader : IDisposable
    {
        static CqwLoader m_instance = null;
        /// <summary>
        /// Native recorder pointer; it stays null unless the instance was created by the overload
        /// that takes a recorder.
        /// </summary>
        unsafe CqRecorder* m_pRecorder = null;

        #region 成员接口
        /// <summary>
        /// 获取CqwLoader类实例
        /// </summary>
        /// <param name="strAppName">系统程序名</param>
        /// <returns></returns>
        static public unsafe CqwLoader GetInstance(String strAppName)
        {
            // Copies the managed name into unmanaged ANSI memory so it can be passed as an sbyte
            // pointer.
            IntPtr ip = Marshal.StringToHGlobalAnsi(strAppName);
            sbyte* pAppName = (sbyte*)ip.ToPointer();

            // Only the first call constructs; later calls return the existing instance and ignore
            // their arguments.
            if (m_instance == null)
            {
                m_instance = new CqwLoader(pAppName);
            }

            IntPtr ipp = new IntPtr(pAppName);
            // The unmanaged copy is released on every call, including calls where it was never
            // used.
            Marshal.FreeHGlobal(ipp);

            return m_instance;
        }
        static public unsafe CqwLoader GetInstance(sbyte* strAppName)
        {
            if (m_instance == null)
            {
                m_instance = new CqwLoader(strAppName);
            }

            return m_instance;
        }
        static public unsafe CqwLoader GetInstance(CqRecorder* pRecorder, sbyte* strAppName)
        {
            if (m_instance == null)
            {
                m_instance = new CqwLoader(pRecorder, strAppName);
            }

            return m_instance;
        }

        #endregion

        #region 构造函数&析构函数
        private unsafe CqwLoader(sbyte* strAppName)
        {
            m_pRecorder = null;
            InitializeWinFormsLib(strAppName);
        }
        private unsafe CqwLoader(CqRecorder* pRecorder, sbyte* strAppName)
        {
            m_pRecorder = pRecorder;
            InitializeWinFormsLib(strAppName);
        }

        private void Dispose1()
        {
            UninitializeWinFormsLib();
        }

        //HandleProcessCorruptedStateExceptions 注解实现破坏处理接口。
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in UninitializeWinFormsLib; the true branch reaches it through
            // Dispose1.
            if (disposing)
            {
                Dispose1();
            }
            else
            {
                UninitializeWinFormsLib();
            }
        }
        /// <summary>
        /// m_instance is not cleared here, so later GetInstance calls return this same object.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
