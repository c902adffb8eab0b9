using System;

namespace DalvaTo
{
    // NOTE:
    // A position in a database: where it stands (before the first record, on one, after the
    // last ...), the time of the record there and its number.
    public unsafe class MqsDBPosition
    {
        public MqsDBPositionStatus status;
        public DateTime time;
        public uint recordNumber;

        public MqsDBPosition(MqsDBPositionStatus st, DateTime t, uint record)
        {
            status = st;
            time = t;
            recordNumber = record;
        }

        internal MqsDBPosition(s_QS_DBPosition* pPos)
        {
            status = (MqsDBPositionStatus)pPos->eStatus;
            time = (DateTime)Converter.GetDateTimeFromQsTime(&pPos->time);
            recordNumber = pPos->recordNumber;
        }

        internal void GetNative(s_QS_DBPosition* pPos)
        {
            pPos->eStatus = (int)status;
            Converter.GetQsTimeFromDateTime(time, &pPos->time);
            pPos->recordNumber = recordNumber;
        }
    }
}
