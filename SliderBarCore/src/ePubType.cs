/// <summary>
/// Publishing method as the host passes it (numbered as SliderBar.ePubType: 0 framed, 1 dynamic, 2 msf).
/// </summary>
public enum ePubType
{
    pubFramelessHtml = 0,
    pubDynamic = 1,
    pubMsf = 2
}
