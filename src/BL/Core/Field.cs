using System;
using System.Globalization;
using System.Xml;
using BL.Core.Interface;

namespace BL.Core
{
    /// <summary>
    /// One field of a record, shaped by its Field element of the schema; each field type is a
    /// class of its own.
    /// </summary>
    public abstract class Field : Node, IField
    {
        /// <summary>
        /// The field's element of the schema.
        /// </summary>
        protected readonly XmlElement definition;

        /// <summary>
        /// A field is in tier and applicable until the data says otherwise.
        /// </summary>
        protected Field(XmlElement definition, Record parent)
        {
            this.definition = definition;
            this.parent = parent;
            this.Applicable = true;
        }

        /// <summary>
        /// The field's ID.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.definition.GetAttribute("ID");
            }
        }

        /// <summary>
        /// A field holds no nodes.
        /// </summary>
        public override INode[] Children
        {
            get
            {
                return new INode[0];
            }
        }

        /// <summary>
        /// Whether the radio's tier leaves the field out.
        /// </summary>
        public bool TieredOut { get; internal set; }

        /// <summary>
        /// Whether the field applies to the record's current settings.
        /// </summary>
        public bool Applicable { get; internal set; }

        /// <summary>
        /// Sets the value, converted to the field's type with the invariant culture.
        /// </summary>
        public abstract void SetFieldValue(object value);

        /// <summary>
        /// Makes the field of the schema element's Type, holding its default.
        /// </summary>
        internal static Field Create(XmlElement definition, Record parent)
        {
            Field field;
            switch (definition.GetAttribute("Type"))
            {
                case "Str":
                    field = new StrField(definition, parent);
                    break;
                case "Integer":
                    field = new IntegerField(definition, parent);
                    break;
                case "Bool":
                    field = new BoolField(definition, parent);
                    break;
                case "Decimal":
                    field = new DecimalField(definition, parent);
                    break;
                case "List":
                    field = new ListField(definition, parent);
                    break;
                case "Ref":
                    return new RefField(definition, parent);
                default:
                    throw new XmlException("Unknown type of field " + definition.GetAttribute("ID") + ": " + definition.GetAttribute("Type"));
            }

            field.SetFieldValue(definition.GetAttribute("Default"));
            return field;
        }
    }

    /// <summary>
    /// A text field.
    /// </summary>
    public class StrField : Field, IStrField
    {
        internal StrField(XmlElement definition, Record parent) : base(definition, parent)
        {
        }

        /// <summary>
        /// The text.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Sets the text.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A whole number field.
    /// </summary>
    public class IntegerField : Field, IIntegerField
    {
        internal IntegerField(XmlElement definition, Record parent) : base(definition, parent)
        {
        }

        /// <summary>
        /// The number.
        /// </summary>
        public long Value { get; private set; }

        /// <summary>
        /// Sets the number.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A yes or no field.
    /// </summary>
    public class BoolField : Field, IBoolField
    {
        internal BoolField(XmlElement definition, Record parent) : base(definition, parent)
        {
        }

        /// <summary>
        /// The flag.
        /// </summary>
        public bool Value { get; private set; }

        /// <summary>
        /// Sets the flag.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A decimal number field.
    /// </summary>
    public class DecimalField : Field, IDecimalField
    {
        internal DecimalField(XmlElement definition, Record parent) : base(definition, parent)
        {
        }

        /// <summary>
        /// The number.
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// Sets the number.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A field holding one key of the list in its schema element's Values, e.g. "ID_A=0 ID_B=1".
    /// </summary>
    public class ListField : Field, IListField
    {
        private readonly ValueChoiceMap valueChoiceMap = new ValueChoiceMap();

        internal ListField(XmlElement definition, Record parent) : base(definition, parent)
        {
            foreach (string pair in definition.GetAttribute("Values").Split(' '))
            {
                string[] keyValue = pair.Split('=');
                this.valueChoiceMap.Add(keyValue[0], int.Parse(keyValue[1], CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The chosen key.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Every key of the list with its codeplug value.
        /// </summary>
        public ValueChoiceMap ValueChoiceMap
        {
            get
            {
                return this.valueChoiceMap;
            }
        }

        /// <summary>
        /// Sets the chosen key.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A field that points at a record of the sets in its schema element's Sets by the record's
    /// UUID, or holds one of its PrependKeys.
    /// </summary>
    public class RefField : Field, IRefField
    {
        private readonly string[] sets;
        private readonly string[] prependKeys;

        /// <summary>
        /// Holds the first prepend key, else nothing.
        /// </summary>
        internal RefField(XmlElement definition, Record parent) : base(definition, parent)
        {
            this.sets = definition.GetAttribute("Sets").Split(' ');
            this.prependKeys = definition.GetAttribute("PrependKeys").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            this.Value = (this.prependKeys.Length > 0) ? this.prependKeys[0] : string.Empty;
        }

        /// <summary>
        /// The UUID of the record pointed at, or a prepend key.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The keys the field may hold instead of a UUID.
        /// </summary>
        public string[] PrependKeys
        {
            get
            {
                return this.prependKeys;
            }
        }

        /// <summary>
        /// The record, in a set the field may refer to, whose UUID is the value; else null.
        /// </summary>
        public IRecord SelRecord
        {
            get
            {
                foreach (string set in this.sets)
                {
                    foreach (IRecSet recSet in this.FindRecSets(set))
                    {
                        foreach (IRecord record in recSet)
                        {
                            if (record.UUID == this.Value)
                            {
                                return record;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The set name of the record pointed at, else the first set the field may refer to.
        /// </summary>
        public string CurReferSetType
        {
            get
            {
                IRecord record = this.SelRecord;
                return (record != null) ? record.Name : this.sets[0];
            }
        }

        /// <summary>
        /// Points the field at the record with that UUID, or sets a prepend key.
        /// </summary>
        public override void SetFieldValue(object value)
        {
            this.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
