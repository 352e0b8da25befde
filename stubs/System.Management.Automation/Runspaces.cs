// Stand-in for Windows PowerShell's runspace types (see PowerShell.cs): a runspace only hands
// pipelines of commands to the managed cmdlets in Cmdlets.cs.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    public class Runspace : IDisposable
    {
        public void Open()
        {
        }

        public void Close()
        {
        }

        public Pipeline CreatePipeline() => new Pipeline();

        public void Dispose()
        {
        }
    }

    public class RunspaceConfiguration
    {
        public static RunspaceConfiguration Create() => new RunspaceConfiguration();
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace() => new Runspace();

        public static Runspace CreateRunspace(RunspaceConfiguration config) => new Runspace();
    }

    /// <summary>
    /// Runs a one-line script: the command name, then "-Name value" pairs or plain arguments.
    /// </summary>
    public class RunspaceInvoke
    {
        public RunspaceInvoke(Runspace runspace)
        {
        }

        public Collection<PSObject> Invoke(string script)
        {
            string[] words = script.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Command command = new Command(words[0]);
            for (int i = 1; i < words.Length; i++)
            {
                if (words[i].StartsWith("-"))
                    command.Parameters.Add(words[i].Substring(1), i + 1 < words.Length && !words[i + 1].StartsWith("-") ? words[++i] : (object)true);
                else
                    command.Parameters.Add(null, words[i]);
            }
            return Cmdlets.Run(new List<Command> { command });
        }
    }

    public class Pipeline
    {
        public CommandCollection Commands { get; } = new CommandCollection();

        public Collection<PSObject> Invoke() => Cmdlets.Run(Commands);
    }

    public class CommandCollection : List<Command>
    {
        public void Add(string command) => Add(new Command(command));
    }

    public class Command
    {
        public Command(string command)
        {
            CommandText = command;
        }

        public string CommandText { get; }

        public CommandParameterCollection Parameters { get; } = new CommandParameterCollection();
    }

    public class CommandParameterCollection : List<KeyValuePair<string, object>>
    {
        public void Add(string name, object value) => Add(new KeyValuePair<string, object>(name?.TrimStart('-'), value));

        /// <summary>The value of a named parameter, or of the first plain argument when name is null.</summary>
        internal object this[string name] => Find(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
    }
}
