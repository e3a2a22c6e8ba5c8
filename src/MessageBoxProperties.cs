/*
 * Holds the settings of one message box (buttons, default button, icon, message and title)
 * together with the MessageBoxControl it belongs to. The owner is fixed at construction and
 * exposed read-only through Owner.
 */
namespace Lego
{
    using System.Diagnostics;
    using System.Windows.Forms;

    public class MessageBoxProperties
    {
        #region Attributes
        /// <summary>
        /// Hidden from debugger variable views; Owner shows the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        MessageBoxControl _owner;
        #endregion
        #region Constructor
        public MessageBoxProperties(MessageBoxControl owner)
        {
            _owner = owner;
        } 
        #endregion
        #region properties
        public MessageBoxButtons Buttons { get; set; }

        public MessageBoxDefaultButton DefaultButton { get; set; }
        
        public MessageBoxIcon Icon { get; set; }
        
        public string Message { get; set; }
        
        public MessageBoxControl Owner { get { return _owner; } }

        public string Title { get; set; }
        #endregion
    }
}
