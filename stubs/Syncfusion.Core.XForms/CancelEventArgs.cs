// Stand-in for Syncfusion.Core.XForms (not served here): the cancellable event arguments.
using System;

namespace Syncfusion.XForms.Core
{
    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
