/*
 * Serializable holder of a server name and port, marked obsolete; only its default constructor is
 * public.
 */
using System;


namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    [Serializable]
    [Obsolete]
    class ProfilerServerInfo
    {
        #region Public Methods

        public ProfilerServerInfo()
        {
        }

        #endregion

        #region Private Variables

        string  _strServer     = null;
        int     _iServerPort   = -1;       
        
        #endregion

    }
}
