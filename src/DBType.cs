/// <summary>
/// Type codes of values in the server object format (properties and record cells).
/// </summary>
public enum DBType
{
    DBT_SHORT = 1,
    DBT_INT = 2,
    DBT_LONG = 3,
    DBT_BOOL = 4,
    DBT_FLOAT = 5,
    DBT_DOUBLE = 6,
    DBT_STRING = 7,
}
