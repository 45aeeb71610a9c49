/*
 * A string-backed value type that converts implicitly to and from string, so a LogType and a plain
 * string can be used where either is expected.
 */
using UnityEngine;


public struct LogType {
    private string str;
    public LogType(string value)
    {
        str = value;
    }
    public static string BUY = "buy";
    public static string OTHER = "other";
    #region Operator
    public override string ToString()
    {
        return str;
    }
    public static implicit operator string(LogType id)
    {
        return id.ToString();
    }
    public static implicit operator LogType(string id)
    {
        return new LogType(id);
    }
    #endregion
}
