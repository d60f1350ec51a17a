/*
 * An application exception that can carry the control tied to an error. Only the
 * message-and-control constructor sets that control, so GetOwningControl returns null after any
 * other constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

[Serializable]
internal sealed class ControlBoundException : ApplicationException {
  private readonly Control errorControl;

  public ControlBoundException() {         
  }

  public ControlBoundException(string message, Control errorControl) : base(message) {
    this.errorControl = errorControl;
  }

  public ControlBoundException(string message) : base(message) {
  }

  public ControlBoundException(string message, Exception innerException) : base(message, innerException) {
  }

  /// <summary>
  /// Deserialization leaves the control field null.
  /// </summary>
  protected ControlBoundException(SerializationInfo info, StreamingContext context) : base(info, context) {
  }

  public Control GetOwningControl() {
    return errorControl;
  }

}
