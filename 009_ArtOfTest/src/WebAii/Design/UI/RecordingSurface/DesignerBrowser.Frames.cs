// moved as it stood out of DesignerBrowser.cs: the designer browser's frame list, rebuilt from a command's FramesInfo
// by the older Browser's UpdateFrames and ClearFrames (043's Browser builds its frames from the DOM and has neither)
using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.InternetExplorer;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;
using mshtml;
using StringSplitOptions = System.StringSplitOptions;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal partial class DesignerBrowser
    {
        /// <summary>
        /// Updates Frames for a browser given a BrwoserCommand response.
        /// </summary>
        /// <param name="command"></param>
        internal override void UpdateFrames(BrowserCommand command)
        {
            lock (_frames)
            {
                _frames.Clear();
                _frameInfoUniqueId.Clear();

                // Frames arrive as a single string split on "**;**"; empty segments are dropped,
                // and a null FramesInfo throws.
                string[] bits = command.FramesInfo.Split(new string[] { "**;**" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string currentFrame in bits)
                {
                    FrameInfo info = new FrameInfo(currentFrame, this);

                    DesignerBrowser db = null;
                    if (_type == DesignerBrowserType.IEModal)
                    {
                        db = new DesignerBrowser(true, info, IntPtr.Zero, _watcher);
                    }
                    else
                    {
                        db = new DesignerBrowser(true, info, null, IntPtr.Zero, _watcher);
                    }

                    // Frame names can repeat, so a duplicate gets a random suffix to keep the key
                    // unique. A hash collision on that suffix would still make Add throw.
                    if (!_frames.ContainsKey(info.Name))
                        _frames.Add(info.Name, db);
                    else
                    {
                        _frames.Add(info.Name + "_aii_" + Guid.NewGuid().GetHashCode().ToString(), db);
                    }

                    // In case of nested IFRAMES, we want to set references all the way till the top most browser.
                    db.SetTopBrowser(_browserClass, _targetDocument);
                    // A repeated non-empty UniqueId makes Add throw.
                    if (!string.IsNullOrEmpty(info.UniqueId))
                    {
                        _frameInfoUniqueId.Add(info.UniqueId, info);
                    }
                }

                UpdateFrameMappings();
            }
        }

        internal override void ClearFrames()
        {
            base.ClearFrames();

            // Frame instances do not own the lookup, so only the top browser clears it.
            if (!IsFrame)
            {
                _frameInfoUniqueId.Clear();
            }
        }
    }
}
