// Stand-in for the native SDK's enum e_QS_SetRequest: the members that the code names.
public enum e_QS_SetRequest
{
    eQS_SetRequest_Add = 1,
    eQS_SetRequest_Modify = 2,
    // The bookmark dialogs' requests: delete the current record, take a snapshot of the
    // configuration without re-indexing, and close the database.
    CQ_QS_SetRequest_DeletionOfCurrentRecord = 3,
    e_QS_SetRequest_snap = 4,
    eCloseDatabase = 5,
    // 024's name for deleting the current record (a monitor).
    DELETE_MONITOR = CQ_QS_SetRequest_DeletionOfCurrentRecord,
}
