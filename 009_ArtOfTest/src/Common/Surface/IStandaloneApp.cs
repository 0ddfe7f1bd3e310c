/*
 * An app that supplies its own user control, with Close and an OnClose event.
 */
using System;
using System.Windows.Controls;

namespace ArtOfTest.Common.Surface
{
    internal interface IStandaloneApp
    {
        UserControl LoadApplication();

        event EventHandler OnClose;

        void Close();
    }
}
