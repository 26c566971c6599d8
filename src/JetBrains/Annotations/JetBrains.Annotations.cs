/*
 * Declares code-analysis marker attributes and two flag enums. Apart from storing constructor
 * arguments in properties, they have no runtime behaviour; analysis tools read them from metadata.
 */
using System;

namespace JetBrains.Annotations
{
  [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute: System.Attribute
  {
    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }

    [UsedImplicitly] public bool Required { get; private set; }

    /// <summary>
    /// Two instances are equal when their Required values match, whatever their runtime identity.
    /// </summary>
    public override bool Equals(object obj)
    {
      var attribute = obj as LocalizationRequiredAttribute;
      return attribute != null && attribute.Required == Required;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
  }
  /// <summary>
  /// The constructor records the name of the parameter that holds the format string.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute: System.Attribute
  {
    public StringFormatMethodAttribute(string formatParameterName)
    {
      FormatParameterName = formatParameterName;
    }

    [UsedImplicitly] public string FormatParameterName { get; private set; }
  }
  [System.AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class InvokerParameterNameAttribute: System.Attribute
  {
    public InvokerParameterNameAttribute()
    {
    }
  }
  /// <summary>
  /// This attribute is applied to itself, marking that classes using it must derive from
  /// System.Attribute.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  [BaseTypeRequired(typeof(System.Attribute))]
  public sealed class BaseTypeRequiredAttribute: System.Attribute
  {
    public BaseTypeRequiredAttribute(System.Type baseType)
    {
      // The single type passed in is wrapped in a one-element array.
      BaseTypes = new[] { baseType };
    }

    public System.Type[] BaseTypes { get; private set; }
  }
  [System.Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default equals Itself, value 1, and WithMembers combines both flags to give 3.
    /// </summary>
    Default = Itself,
    Itself = 1,
    Members = 2,
    WithMembers = Itself | Members
  }
  [System.Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default is 1 | 2 | 4 = 7, so InstantiatedNoFixedConstructorSignature (8) is not part of it.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8,
  }
  
  [System.AttributeUsage(System.AttributeTargets.All, Inherited = true)]
  public sealed class UsedImplicitlyAttribute : System.Attribute
  {
    public UsedImplicitlyAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
  public sealed class MeansImplicitUseAttribute : System.Attribute
  {
    public MeansImplicitUseAttribute() {}
  }
  
  /// <summary>
  /// Base class of AspMvcPartialViewAttribute and AspMvcViewAttribute, so it is not sealed.
  /// </summary>
  public class PathReferenceAttribute : System.Attribute
  {
    public PathReferenceAttribute() {}
  }
  
  /// <summary>
  /// Carries MeansImplicitUse, the marker attribute declared just above.
  /// </summary>
  [MeansImplicitUse]
  public sealed class PublicAPIAttribute : System.Attribute
  {
    public PublicAPIAttribute() {}
    /// <summary>
    /// Takes a comment argument but stores nothing from it.
    /// </summary>
    public PublicAPIAttribute(string comment) {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Parameter, Inherited = true)]
  public sealed class InstantHandleAttribute : System.Attribute
  {
    public InstantHandleAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Method, Inherited = true)]
  public sealed class PureAttribute : System.Attribute
  {
    public PureAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class AspMvcMasterAttribute : System.Attribute
  {
    public AspMvcMasterAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class AspMvcModelTypeAttribute : System.Attribute
  {
    public AspMvcModelTypeAttribute() {}
  }
  
  /// <summary>
  /// Derives from PathReferenceAttribute, which is why that base class is left unsealed.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Parameter)]
  public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
  {
    public AspMvcPartialViewAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method)]
  public sealed class AspMvcSupressViewErrorAttribute : System.Attribute
  {
    public AspMvcSupressViewErrorAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class AspMvcTemplateAttribute : System.Attribute
  {
    public AspMvcTemplateAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Parameter)]
  public sealed class AspMvcViewAttribute : PathReferenceAttribute
  {
    public AspMvcViewAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : System.Attribute
  {
    public AspMvcActionSelectorAttribute() {}
  }
  
  [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Parameter, Inherited = true)]
  public sealed class RazorSectionAttribute : System.Attribute
  {
    public RazorSectionAttribute() {}
  }
}
