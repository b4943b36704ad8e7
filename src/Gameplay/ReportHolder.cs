/*
 * Owns one ReportData made at construction; Reset reloads its defaults, and after Dispose, Data
 * returns null and Reset throws.
 */
using System;

namespace Gameplay
{
public sealed class ReportHolder : IDisposable
{
    private ReportData _data;

    public ReportHolder()
    {
        _data = new ReportData();
    }

    public ReportData Data
    {
        get { return _data; }
    }

    public void Dispose()
    {
        _data = null;
    }

    public void Reset()
    {
        _data.LoadDefaults();
    }

    public void Flush()
    {
    }
}
}
