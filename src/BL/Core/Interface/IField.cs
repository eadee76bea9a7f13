namespace BL.Core.Interface
{
    /// <summary>
    /// One field of a record.
    /// </summary>
    public interface IField : INode
    {
        /// <summary>
        /// Whether the radio's tier leaves the field out.
        /// </summary>
        bool TieredOut { get; }

        /// <summary>
        /// Whether the field applies to the record's current settings.
        /// </summary>
        bool Applicable { get; }

        /// <summary>
        /// Sets the value, converted to the field's type with the invariant culture.
        /// </summary>
        void SetFieldValue(object value);
    }

    /// <summary>
    /// A text field.
    /// </summary>
    public interface IStrField : IField
    {
        /// <summary>
        /// The text.
        /// </summary>
        string Value { get; }
    }

    /// <summary>
    /// A whole number field.
    /// </summary>
    public interface IIntegerField : IField
    {
        /// <summary>
        /// The number.
        /// </summary>
        long Value { get; }
    }

    /// <summary>
    /// A yes or no field.
    /// </summary>
    public interface IBoolField : IField
    {
        /// <summary>
        /// The flag.
        /// </summary>
        bool Value { get; }
    }

    /// <summary>
    /// A decimal number field.
    /// </summary>
    public interface IDecimalField : IField
    {
        /// <summary>
        /// The number.
        /// </summary>
        decimal Value { get; }
    }

    /// <summary>
    /// A field holding one key of a list of values.
    /// </summary>
    public interface IListField : IField
    {
        /// <summary>
        /// The chosen key.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Every key of the list with its codeplug value.
        /// </summary>
        ValueChoiceMap ValueChoiceMap { get; }
    }

    /// <summary>
    /// A field that points at a record by its UUID, or holds a prepend key.
    /// </summary>
    public interface IRefField : IField
    {
        /// <summary>
        /// The UUID of the record pointed at, or a prepend key.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// The record pointed at, or null.
        /// </summary>
        IRecord SelRecord { get; }

        /// <summary>
        /// The keys the field may hold instead of a UUID.
        /// </summary>
        string[] PrependKeys { get; }

        /// <summary>
        /// The set name of the record pointed at, else the first set the field may refer to.
        /// </summary>
        string CurReferSetType { get; }
    }
}
