namespace SliderBarCore
{
    //---------------------------------------------------------------
    // base class for any sort of java script file
    //
    class jsFile: fileUtil
    {
        internal jsFile(){}
        internal jsFile( string fPath ) { this.filePath = fPath; }
        /// <summary>
        /// Lines are read into memory first, then each jsLine is built from the one before it, so
        /// state flows along the line order.
        /// </summary>
        internal void setLineList()
        {

            // for speed cache the entire file in memory
                setSeqFileLines();

            // the pages
            jsLine addedLine = new jsLine();
            for( int idx=0; idx < this.strCollLines.Count; idx++) {
                addedLine = new jsLine( addedLine, ( string)strCollLines[idx]);
                this.add( addedLine);
            }
        }
    }
}
