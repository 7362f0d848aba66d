using System;

/// <summary>
/// A named on/off value kept in the save file.
/// </summary>
[Serializable]
public class Flag
{
    public string name;
    public bool on;

    public bool On()
    {
        return on;
    }
}
