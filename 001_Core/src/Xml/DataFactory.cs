namespace Core.Xml
{
    //-----------------------------------------------------------------
    //                    Example XLM Syntax
    //-----------------------------------------------------------------
    //<?xml version="1.0" encoding="utf-8"?>
    //<Data>
    //        <Root>
    //        <Record>
    //            <Person>Name 1</Person>
    //            <Email>Email 1</Email>
    //            <Csv>Export Datei</Csv>
    //        </Record>
    //        <Record>
    //            <Person>Name 2</Person>
    //            <Email>Email 2</Email>
    //            <Csv>Export Datei</Csv>
    //        </Record>
    //        </Root>
    //</Data>
    //-----------------------------------------------------------------

    public static class DataFactory
    {
        public static IDataProviderXml GetInstance()
        {
            return new DataProviderXml();
        }
    }
}
