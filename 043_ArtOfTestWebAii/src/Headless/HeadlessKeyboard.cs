/*
 * Routes keyboard input to the last active CDP-managed browser as SendKeyboard page commands
 * instead of desktop input. Each command's data is an event name and a key value joined by a
 * separator string. Typing text goes character by character through key-down and key-up commands,
 * then refreshes the DOM if needed. Each send first asks the desktop to focus the browser, and the
 * send is skipped when that fails or when no browser is active.
 */
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.Headless
{
    /// <summary>
    /// Keyboard that sends key events to the last active headless browser
    /// instead of the desktop.
    /// </summary>
    internal class HeadlessKeyboard : KeyBoard
    {
        /// <summary>
        /// Separates the event name from the key value in command data: first "keyDown" or "keyUp",
        /// then this separator, then the key text.
        /// </summary>
        const string DataSeparator = "#$TS$#";
        private readonly KeysConverter keysConverter;

        internal HeadlessKeyboard(Desktop desktop) : base(desktop)
        {
            keysConverter = new KeysConverter();
        }

        protected override void PressOrReleaseKey(Keys key, bool release = false)
        {

            // Modifier flags are cleared one by one. XOR only runs when the flag is set, so it
            // always removes that flag. For example, Control | C becomes C, so only the base key
            // is sent.
            if ((key & Keys.Shift) != 0)
            {
                key = key ^ Keys.Shift;
            }
            if ((key & Keys.Control) != 0)
            {
                key = key ^ Keys.Control;
            }
            if ((key & Keys.Alt) != 0)
            {
                key = key ^ Keys.Alt;
            }

            // Modified keys could be treated as unknown and therefore executed on the desktop.
            // Example Shift + Return to insert new empty line.
            if (key == Keys.None) return;

            var requestMessage = new BrowserCommand(BrowserCommandType.Page,
                                                       BrowserInformationType.None,
                                                       BrowserActionType.SendKeyboard,
                                                       string.Join(DataSeparator, release ? "keyUp" : "keyDown", keysConverter.ConvertToInvariantString(key)),
                                                       null
                                                   );
            // The null-conditional call makes this a no-op when there is no active CDP-managed
            // browser.
            _desktop.LastActiveCDPManagedBrowser?.ExecuteCommand(requestMessage);
        }

        protected override void TypeTextUnicodeInt(string text, int delayBetweenKeypresses, int keyHoldTime)
        {
            if (!_desktop.EnsureBrowserOnFocusIfPossible())
                return;

            // Each character waits delayBetweenKeypresses before it is sent, including the first
            // one. A carriage return is sent as a Return key press rather than as a Unicode
            // character, while every other character, including a line feed, goes through the
            // Unicode key-down and key-up path.
            foreach (var c in text)
            {
                System.Threading.Thread.Sleep(delayBetweenKeypresses);
                if (c == '\r')
                {
                    KeyPress(Keys.Return);
                    continue;
                }

                UnicodeKeyDown(c, false);

                System.Threading.Thread.Sleep(keyHoldTime);

                UnicodeKeyUp(c, false);
            }
            // This runs once after the whole string, even when the string is empty.
            _desktop.AutoRefreshDomIfNeeded();
        }

        protected override void TypeTextNU(string text, int delayBetweenKeypresses, int keyHoldTime)
        {
            TypeTextUnicodeInt(text, delayBetweenKeypresses, keyHoldTime);
        }

        void UnicodeKeyDown(char code, bool delay)
        {
            if (!_desktop.EnsureBrowserOnFocusIfPossible())
                return;

            // The character itself is the key value, so typing 'a' sends "keyDown", the separator,
            // then "a".
            var requestMessage = new BrowserCommand(BrowserCommandType.Page,
                                                       BrowserInformationType.None,
                                                       BrowserActionType.SendKeyboard,
                                                       string.Join(DataSeparator, "keyDown", code),
                                                       null
                                               );
            _desktop.LastActiveCDPManagedBrowser?.ExecuteCommand(requestMessage);
            if (delay)
            {
                System.Threading.Thread.Sleep(KeyDownDelay);
            }
        }

        void UnicodeKeyUp(char code, bool delay)
        {
            if (!_desktop.EnsureBrowserOnFocusIfPossible())
                return;

            var requestMessage = new BrowserCommand(BrowserCommandType.Page,
                                                BrowserInformationType.None,
                                                BrowserActionType.SendKeyboard,
                                                string.Join(DataSeparator, "keyUp", code),
                                                null
                                        );
            _desktop.LastActiveCDPManagedBrowser?.ExecuteCommand(requestMessage);
            if (delay)
            {
                System.Threading.Thread.Sleep(KeyDownDelay);
            }
        }
    }
}
