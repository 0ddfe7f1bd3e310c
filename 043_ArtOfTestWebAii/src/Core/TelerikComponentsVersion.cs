namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Possible versions for the SynoNia components that are not included with VS 2012
    /// </summary>
    public enum TelerikComponentsVersion
    {
        /// <summary>
        /// Latest is 0, the default; named releases count down from 10000, with newer releases
        /// getting lower numbers.
        /// </summary>
        Latest,
 
		R32021 = 10000,

        R12022 = 9999,

		R12022SP1 = 9998,

		R22022 = 9997,

		R22022SP1 =  9996,

        R32022 = 9994,

        // older releases, named by the jQuery and Angular wrappers' version checks
        Q1_2015 = 10001,

        R1_2014 = 10002,

        R1_2012 = 10003,
    }
}
