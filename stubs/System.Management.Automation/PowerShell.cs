// Stand-in for Windows PowerShell's System.Management.Automation (not available for net48 on
// Linux): only the types and members the program calls. Cmdlets run as managed code in Cmdlets.cs.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public class PowerShell : IDisposable
    {
        private readonly PSCommand commands = new PSCommand();
        private Runspace runspace;

        public static PowerShell Create() => new PowerShell();

        public Runspace Runspace { get => runspace ?? (runspace = RunspaceFactory.CreateRunspace()); set => runspace = value; }

        public PSCommand Commands => commands;

        public PowerShell AddCommand(string cmd)
        {
            commands.List.Add(new Command(cmd));
            return this;
        }

        public PowerShell AddParameter(string name, object value)
        {
            commands.List.Last().Parameters.Add(name, value);
            return this;
        }

        public PowerShell AddParameter(string name) => AddParameter(name, true);

        public PowerShell AddArgument(object value) => AddParameter(null, value);

        public Collection<PSObject> Invoke() => Cmdlets.Run(commands.List);

        /// <summary>
        /// Stop does nothing in this stub, unlike PowerShell, where it stops a running pipeline;
        /// WindowsImages ends its wimlib-imagex process only when the calling thread is aborted.
        /// </summary>
        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }

    public class PSCommand
    {
        internal List<Command> List { get; } = new List<Command>();

        public void Clear() => List.Clear();
    }

    /// <summary>
    /// An object that a cmdlet writes: its named values, and the text Out-String gives of it.
    /// </summary>
    public class PSObject
    {
        private readonly string text;

        public PSObject(string text, IDictionary<string, object> values = null)
        {
            this.text = text;
            foreach (var pair in values ?? new Dictionary<string, object>())
                Properties.Items.Add(new PSPropertyInfo(pair.Key, pair.Value));
        }

        public PSMemberInfoCollection<PSPropertyInfo> Properties { get; } = new PSMemberInfoCollection<PSPropertyInfo>();

        /// <summary>
        /// Members here is a fresh collection holding only the properties, unlike PowerShell, where
        /// Members also lists methods and other members of the object.
        /// </summary>
        public PSMemberInfoCollection<PSMemberInfo> Members => new PSMemberInfoCollection<PSMemberInfo>(Properties.Items);

        public override string ToString() => text ?? string.Join(Environment.NewLine, Properties.Items.Select(i => $"{i.Name} : {i.Value}"));
    }

    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        internal List<T> Items { get; }

        internal PSMemberInfoCollection(IEnumerable<T> items = null)
        {
            Items = new List<T>(items ?? Enumerable.Empty<T>());
        }

        public T this[string name] => Items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class PSMemberInfo
    {
        public PSMemberInfo(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }
    }

    public class PSPropertyInfo : PSMemberInfo
    {
        public PSPropertyInfo(string name, object value) : base(name, value)
        {
        }
    }
}
