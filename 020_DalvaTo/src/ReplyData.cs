namespace DalvaTo
{
    public class MqsDeviceAdditionalData
    {
        public readonly MqsDeviceAddress DevAddr;

        public readonly string AdditionalData;

        internal unsafe MqsDeviceAdditionalData(s_QSI_MoreInfoGetDeviceAdditionalData* pmi)
        {
            // The device address is read from the start of the same native record, so it must come
            // first in that layout.
            DevAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)pmi);
            // The pointer to the additional-data string is read as a 32-bit value at byte offset
            // 24 of the native record, so this layout holds only where pointers are four bytes
            // wide.
            AdditionalData = new string((sbyte*)*(int*)((byte*)pmi + 24));
        }
    }

    public class DataReply<TData>
    {
        public MqsResult Result;
        public TData Data;

        public DataReply(MqsResult res)
        {
            Result = res;
        }

        public DataReply(MqsResult res, TData d)
        {
            Result = res;
            Data = d;
        }

        /// <summary>
        /// Carries data but marks the result as an error until the caller sets Result.
        /// </summary>
        public DataReply(TData d)
        {
            Result = MqsResult.Error;
            Data = d;
        }
    }

    /// This object is returned by the client for any query that: is asynchronous, expects
    /// a contextual reply, need not return data richer than a result code and an arbitrary
    /// context.
    public class ContextDataReply<TData, TContext>
    {
        public MqsResult Result;
        public TContext Context;
        public TData	Data;

        public ContextDataReply(TContext cxt)
        {
            // Starts as an error so a reply that never fills Result does not read as success.
            Result = MqsResult.Error;
            Context = cxt;
        }

        public ContextDataReply(MqsResult res, TContext cx, TData d)
        {
            Result = res;
            Context  = cx;
            Data = d;
        }
    }

}
