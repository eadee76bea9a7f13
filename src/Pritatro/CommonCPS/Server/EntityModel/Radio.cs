namespace Pritatro.CommonCPS.Server.EntityModel
{
    /// <summary>
    /// A radio.
    /// </summary>
    public class Radio
    {
    }

    /// <summary>
    /// A radio of the APX family.
    /// </summary>
    public class APXRadio : Radio
    {
    }
}
