/*
 * Holds a dirty flag and the Windows Forms control it concerns as read-only event data, both fixed
 * at construction.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.EventArguments
{
   internal class DirtyStateChangedEventArgs : EventArgs
   {
      bool _newState;
      Control _source;

      /// <summary>
      /// Neither argument is checked, so the source may be null.
      /// </summary>
      public DirtyStateChangedEventArgs(bool newState, Control source)
      {
         _newState = newState;
         _source = source;
      }

      public bool NewState
      {
         get{ return _newState;}
      }

      public Control Source
      {
         get{ return _source;}
      }
   }
}
