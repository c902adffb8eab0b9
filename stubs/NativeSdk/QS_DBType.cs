// Stand-in for the native SDK's database kind.
public enum QS_DBType
{
    QS_DB_ACTIVE = 0,
    QS_DB_ARCHIVE = 1,
}
