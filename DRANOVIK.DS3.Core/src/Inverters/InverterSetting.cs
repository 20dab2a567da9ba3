/*
 * Describes one inverter setting as read from an XML element: its data type, read/write usage,
 * required read and write profiles, aggregation, constraint, options, nested child settings and
 * dependencies. IsReadable and IsWritable combine the usage with the security manager fetched from
 * Context on every call, so their answers follow the current profile grants. IsSaveable
 * additionally requires the saveable flag. The three collection getters create an empty collection
 * whenever the field is null, so they never return null, even after null is assigned.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System;
using System.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class InverterSetting : BaseIdentifier, IXmlDeserializable
    {
        private InverterSettingOptionCollection options = null;
        private InverterSettingCollection childSettings = null;
        private SettingDependencyCollection dependencies = null;


        /// <summary>
        /// Usage starts as ReadWrite for settings built in code, while Deserialize defaults a
        /// missing usage attribute to Read.
        /// </summary>
        public InverterSetting()
        {
            Usage = InverterSettingUsage.ReadWrite;
        }
        public string Title { get; set; }

        public Type DataType { get; set; }

        public InverterSettingUsage Usage { get; set; }
        
        public AggregationOperation Aggregation { get; set; }

        public bool PerformSet { get; set; }

        public bool Saveable { get; set; }

        public IInverterSettingConstraint Constraint { get; set; }

        public InverterSettingOptionCollection Options
        {
            get
            {
                if (options == null) options = new InverterSettingOptionCollection();
                return options;
            }
            set { options = value; }
        }

        public InverterSettingCollection ChildSettings
        {
            get
            {
                if (childSettings == null) childSettings = new InverterSettingCollection();
                return childSettings;
            }
            set
            {
                childSettings = value;
            }
        }

        public SettingDependencyCollection Dependencies
        {
            get
            {
                if (dependencies == null) dependencies = new SettingDependencyCollection();
                return dependencies;
            }
            set { dependencies = value; }
        }

        public string RequiredProfileRead { get; set; }

        public string RequiredProfileWrite { get; set; }

        public bool IsReadable
        {
            get
            {
                // Asks the ISecurityManager returned by Context on each read; the setting is
                // readable only if that profile is granted and Usage is Read or ReadWrite.
                var isAtLeastDiagnosticsSupport = Context.Get<Security.ISecurityManager>().IsProfileGranted(RequiredProfileRead); 
                return isAtLeastDiagnosticsSupport && ((Usage == InverterSettingUsage.ReadWrite) || (Usage == InverterSettingUsage.Read));
            }
        }

        public bool IsWritable
        {
            get
            {
                // Same pattern as IsReadable, but it checks the write profile and requires Usage
                // Write or ReadWrite.
                var isAtLeastServicer = Context.Get<Security.ISecurityManager>().IsProfileGranted(RequiredProfileWrite); 
                return isAtLeastServicer && ((Usage == InverterSettingUsage.ReadWrite) || (Usage == InverterSettingUsage.Write));
            }
        }

        public bool IsSaveable
        {
            get { return Saveable && IsWritable; }
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                ID = XmlAttributeHelper.GetString(node, "id");
                Title = XmlAttributeHelper.GetString(node, "title");
                DataType = XmlAttributeHelper.GetType(node, "type");
                // Missing profile attributes become "default", which is the value later passed to
                // the security manager's grant check.
                RequiredProfileRead = XmlAttributeHelper.GetString(node, "profileread", "default");
                RequiredProfileWrite = XmlAttributeHelper.GetString(node, "profilewrite", "default");
                
                Usage = (InverterSettingUsage)XmlAttributeHelper.GetEnum(node, "usage", typeof(InverterSettingUsage), InverterSettingUsage.Read);
                Aggregation = (AggregationOperation)XmlAttributeHelper.GetEnum(node, "aggregation", typeof(AggregationOperation), AggregationOperation.None);
                PerformSet = XmlAttributeHelper.GetBoolean(node, "set", false);
                // Settings are saveable unless the XML says otherwise, but IsSaveable still
                // requires write access.
                Saveable = XmlAttributeHelper.GetBoolean(node, "saveable", true);

                this.Constraint = Serializer.Deserialize<IInverterSettingConstraint>(node, "constraint");

                // The lazy getters create each collection before Deserialize runs on it; a missing
                // child element passes null to that Deserialize.
                this.Options.Deserialize(node.SelectSingleNode("options"));
                this.ChildSettings.Deserialize(node.SelectSingleNode("settings"));
                this.Dependencies.Deserialize(node.SelectSingleNode("dependencies"));

                return true;
            }
            return false;
        }
    }
}
