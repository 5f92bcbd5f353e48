/// <summary>
/// Holds one ad format and its float rate, both filled in by AdLocation.SetValue from an extra
/// message.
/// </summary>
public class ADTypeValue
{
    private ADTypeA _adType;

    public ADTypeValue() { }

    public ADTypeA AdType
    {
        get { return _adType; }
        set { _adType = value; }
    }

    private float _value;

    public float Value
    {
        get { return _value; }
        set { _value = value; }
    }
}
