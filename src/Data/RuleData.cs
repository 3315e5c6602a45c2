/*
 * Models one firewall rule as a bindable object. Most property setters store a value and raise
 * PropertyChanged only when the value differs, while the plain auto-properties carry extra rule
 * details and raise nothing. Duplicate folds the fields that describe matched traffic into one
 * lowercase string, so two rules can be compared. DeepCopy clones the object, and Refresh raises a
 * change notification without naming a property. The same type is sent across the service contract
 * to create, change and list rules.
 */
namespace WindowsFirewallControl.Data
{
    using System;
    using System.ComponentModel;
    using Enums;

    public class RuleData : INotifyPropertyChanged
    {
        /// <summary>
        /// Builds a comparison key from the fields that describe what traffic a rule matches. Name,
        /// Description, Group, Action and Enabled are left out, so rules that differ only in those
        /// give the same key. Null strings add nothing, enums add their names and ints add their
        /// digits, with no separator between fields. The result is lowercased with invariant
        /// culture. Example: Program "C:\App.exe", LocalPorts "80", Location 3, Direction In,
        /// Protocol 6, EdgeTraversal 0 and every other string null give "c:\app.exe803in60".
        /// </summary>
        public string Duplicate
        {
            get
            {
                return
                    (this.Program +

                        this.LocalPorts +
                        this.LocalAddresses +

                        this.Location.ToString() +
                        this.Direction.ToString() +

                        this.RemotePorts +
                        this.RemoteAddresses +

                        this.Protocol.ToString() +
                        this.EdgeTraversal.ToString() +

                        this.InterfaceTypes +
                        this.IcmpTypesAndCodes +

                        this.ServiceName +
                        this.ApplicationPackage
                    ).ToLowerInvariant();
            }
        }

        private RuleAction _action;
        /// <summary>
        /// Rule action
        /// </summary>
        public RuleAction Action
        {
            get { return this._action; }
            // Sets the field and raises PropertyChanged only when the new value differs, so
            // assigning the same action again notifies no one. The other guarded setters in this
            // class follow the same pattern.
            set
            {
                if (this._action != value)
                {
                    this._action = value;
                    this.OnPropertyChanged("Action");
                }
            }
        }

        private string _description;
        /// <summary>
        /// Rule description
        /// </summary>
        public string Description
        {
            get { return this._description; }
            set
            {
                // The string comparison is ordinal and case-sensitive. Replacing "rule" with
                // "Rule" counts as a change and raises the event, while assigning null over null
                // does not.
                if (this._description != value)
                {
                    this._description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        private RuleDirection _direction;
        /// <summary>
        /// Rule direction
        /// </summary>
        public RuleDirection Direction
        {
            get { return this._direction; }
            set
            {
                if (this._direction != value)
                {
                    this._direction = value;
                    this.OnPropertyChanged("Direction");
                }
            }
        }

        /// <summary>
        /// Rule edge traversal (allow only)
        /// </summary>
        public int EdgeTraversal { get; set; }

        private RuleEnabled _enabled;
        /// <summary>
        /// Rule state (enabled)
        /// </summary>
        public RuleEnabled Enabled
        {
            get { return this._enabled; }
            set
            {
                if (this._enabled != value)
                {
                    this._enabled = value;
                    this.OnPropertyChanged("Enabled");
                }
            }
        }
        
        private string _group;
        /// <summary>
        /// Rule group
        /// </summary>
        public string Group
        {
            get { return this._group; }
            set
            {
                if (this._group != value)
                {
                    this._group = value;
                    this.OnPropertyChanged("Group");
                }
            }
        }

        private string _icmpTypes;
        /// <summary>
        /// Rule ICMP type and code
        /// </summary>
        public string IcmpTypesAndCodes
        {
            get { return this._icmpTypes; }
            // Unlike the other setters, this one has no equality check, so it raises
            // PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                this._icmpTypes = value;
                OnPropertyChanged("IcmpTypesAndCodes");
            }
        }

        private string _interfaceTypes;
        /// <summary>
        /// Rule interface types
        /// </summary>
        public string InterfaceTypes
        {
            get { return this._interfaceTypes; }
            set
            {
                if (this._interfaceTypes != value)
                {
                    this._interfaceTypes = value;
                    this.OnPropertyChanged("InterfaceTypes");
                }
            }
        }

        /// <summary>
        /// This is a free-form string that nothing here parses or validates. It goes into Duplicate
        /// as written, apart from lowercasing.
        /// </summary>
        private string _localPorts;
        /// <summary>
        /// Rule local ports
        /// </summary>
        public string LocalPorts
        {
            get { return this._localPorts; }
            set
            {
                if (this._localPorts != value)
                {
                    this._localPorts = value;
                    this.OnPropertyChanged("LocalPorts");
                }
            }
        }

        private string _localAddresses;
        /// <summary>
        /// Rule local addresses
        /// </summary>
        public string LocalAddresses
        {
            get { return this._localAddresses; }
            set
            {
                if (this._localAddresses != value)
                {
                    this._localAddresses = value;
                    this.OnPropertyChanged("LocalAddresses");
                }
            }
        }

        /// <summary>
        /// Held as an int rather than the Location enum, so it can carry OR-ed flags such as Domain
        /// | Private (1 | 2 = 3), or int.MaxValue, which the recommended rules use. Duplicate
        /// contributes its decimal digits.
        /// </summary>
        private int _location;
        /// <summary>
        /// Rule location
        /// </summary>
        public int Location
        {
            get { return this._location; }
            set
            {
                if (this._location != value)
                {
                    this._location = value;
                    this.OnPropertyChanged("Location");
                }
            }
        }

        private string _name;
        /// <summary>
        /// Rule name
        /// </summary>
        public string Name
        {
            get { return this._name; }

            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// An int protocol number, for example 6 for TCP or 17 for UDP as the recommended rules
        /// use. Duplicate contributes it as digits.
        /// </summary>
        private int _protocol;
        /// <summary>
        /// Rule IP protocol
        /// </summary>
        public int Protocol
        {
            get { return this._protocol; }
            set
            {
                if (this._protocol != value)
                {
                    this._protocol = value;
                    this.OnPropertyChanged("Protocol");
                }
            }
        }

        private string _remoteAddresses;
        /// <summary>
        /// Rule remote addresses
        /// </summary>
        public string RemoteAddresses
        {
            get { return this._remoteAddresses; }
            set
            {
                if (this._remoteAddresses != value)
                {
                    this._remoteAddresses = value;
                    this.OnPropertyChanged("RemoteAddresses");
                }
            }
        }

        private string _remotePorts;
        /// <summary>
        /// Rule remote ports
        /// </summary>
        public string RemotePorts
        {
            get { return this._remotePorts; }
            set
            {
                if (this._remotePorts != value)
                {
                    this._remotePorts = value;
                    this.OnPropertyChanged("RemotePorts");
                }
            }
        }

        private string _serviceName;
        /// <summary>
        /// Rule service name
        /// </summary>
        public string ServiceName
        {
            get { return this._serviceName; }
            set
            {
                if (this._serviceName != value)
                {
                    this._serviceName = value;
                    this.OnPropertyChanged("ServiceName");
                }
            }
        }

        /// <summary>
        /// Associated process id when creating a block notification rule
        /// </summary>
        public int ProcessId { get; set; }

        private string _program;
        /// <summary>
        /// Rule program/application path
        /// </summary>
        public string Program
        {
            get { return this._program; }
            set 
            {
                if (this._program != value)
                {
                    this._program = value;
                    this.OnPropertyChanged("Program");
                }
            }
        }

        /// <summary>
        /// Application package
        /// </summary>
        public string ApplicationPackage { get; set; }

        /// <summary>
        /// Authorized users
        /// </summary>
        public string AuthorizedUsers { get; set; }

        /// <summary>
        /// Authorized computers
        /// </summary>
        public string AuthorizedComputers { get; set; }

        /// <summary>
        /// The user Sid corresponding to the AuthorizedUsers field
        /// </summary>
        public string LocalUserOwner { get; set; }

        /// <summary>
        /// Firewall rule secure flags
        /// </summary>
        public int SecureFlags { get; set; }

        /// <summary>
        /// Time when the rule was added
        /// </summary>
        public DateTime TimeGenerated { get; set; }

        /// <summary>
        /// Firewall rule GUID
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// True if a firewall rule is read-only
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Plain flag with no change notification; this class never sets it.
        /// </summary>
        public bool IsInvalid { get; set; }

        /// <summary>
        /// Plain flag with no change notification; this class never sets it or derives it from
        /// Duplicate.
        /// </summary>
        public bool IsDuplicate { get; set; }

        /// <summary>
        /// Rule contains secure flags, has conditions or has users or computers authorized
        /// </summary>
        public bool HasExtendedProperties { get; set; }

        /// <summary>
        /// Source of the firewall rule
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Copies every field with MemberwiseClone. All fields are strings, enums, ints, bools, a
        /// DateTime and a Guid, so the copy's values can be changed without touching the original.
        /// The PropertyChanged delegate is copied too, so handlers attached to the original at copy
        /// time also receive the copy's notifications.
        /// </summary>
        public RuleData DeepCopy()
        {
            return (RuleData)this.MemberwiseClone();
        }

        /// <summary>
        /// Raises PropertyChanged with an empty property name instead of a specific one. The
        /// auto-properties such as EdgeTraversal, ProcessId and Source raise nothing when set, so
        /// this is this class's only way to notify for them.
        /// </summary>
        public void Refresh()
        {
            this.OnPropertyChanged(string.Empty);
        }

        // Create the OnPropertyChanged method to raise the event
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise it passes this object as sender
        /// along with the given name. It is virtual, so a subclass can intercept every
        /// notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
