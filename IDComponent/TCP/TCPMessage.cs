using System.Xml.Serialization;

namespace IDComponent.TCP
{
    /// <summary>
    /// A message between the product's programs and its background service. On the wire each message is
    /// one line: the message as XmlSerializer(typeof(TCPMessage)) writes it, with no line breaks.
    /// </summary>
    [XmlInclude(typeof(AdvanceBackupResponse))]
    public class TCPMessage
    {
    }

    public delegate void MessageReceivedEventHandler(object sender, TCPMessage message);

    /// <summary>
    /// The commands the background service carries out for the programs.
    /// </summary>
    public enum AdvanceCommands
    {
        NetUseCommand
    }

    /// <summary>
    /// The service's answer to a command: whether it succeeded, the error text when not, and its result
    /// (for NetUseCommand, the UNC path that was mapped).
    /// </summary>
    public class AdvanceBackupResponse : TCPMessage
    {
        public AdvanceCommands CommandType { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public object Response { get; set; }
    }
}
