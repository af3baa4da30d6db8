/*
 * A print preview view offering Close and a Closed event.
 */
using System;

namespace QuareVel.UserInterface.Contracts.Gui.Printing.View;

public interface IPrintPreviewView
{
    event EventHandler Closed;

    void Close();
}
