/*
 * Drag enums, the IDragHelper contract that pairs resizing options with a DragHelper, and the
 * event delegate that carries DragHelperEventArgs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Helpers {
    #region Enums

    [Flags]
    public enum ResizingOptions {
        None,
        ResizeAll,
        ResizeWidth,
        ResizeHeight
    }

    public enum DragMethod {
        Mouse,
        Keyboard
    }

    public enum DragOperation {
        Resize,
        Move
    }

    #endregion

    #region Interfaces

    public interface IDragHelper {
        /// <summary>
        /// The attribute only tells designers and serializers the default value; it does not set
        /// the property's starting value.
        /// </summary>
        [DefaultValue(ResizingOptions.ResizeAll)]
        ResizingOptions ResizingOptions { get; set; }

        DragHelper DragHelper { get; set; }
    }

    #endregion

    #region Delegates

    public delegate void DragHelperEventHandler(object sender, DragHelperEventArgs dArgs);

    #endregion
}
