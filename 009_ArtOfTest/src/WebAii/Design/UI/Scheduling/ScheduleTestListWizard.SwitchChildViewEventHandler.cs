/*
 * Defines the signature for handlers that receive a sender and the UserControl to show as a child
 * view.
 */
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels;
using ArtOfTest.WebAii.Design.UI.TestLists;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    public delegate void SwitchChildViewEventHandler(object sender, UserControl control);
}
