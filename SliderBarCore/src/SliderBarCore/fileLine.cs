namespace SliderBarCore
{
    /// <summary>
    /// One text line of a file; fileUtil.lines holds them in file order.
    /// </summary>
    internal class fileLine
    {
        internal string lstr;
        internal stringUtils sUtils = new stringUtils();
    }
}
