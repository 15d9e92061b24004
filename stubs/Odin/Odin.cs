// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): inspector attributes as plain attributes, SerializedMonoBehaviour.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { None, Info, Warning, Error }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string Condition; public object Value;
        public ShowIfAttribute(string condition, object optionalValue = null) { Condition = condition; Value = optionalValue; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public string Condition; public object Value;
        public HideIfAttribute(string condition, object optionalValue = null) { Condition = condition; Value = optionalValue; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ValueDropdownAttribute : Attribute
    {
        public string ValuesGetter;
        public ValueDropdownAttribute(string valuesGetter) { ValuesGetter = valuesGetter; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Message, VisibleIf; public InfoMessageType InfoMessageType;
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIfMemberName = null)
        { Message = message; InfoMessageType = infoMessageType; VisibleIf = visibleIfMemberName; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RequiredAttribute : Attribute
    {
        public string ErrorMessage; public InfoMessageType MessageType;
        public RequiredAttribute() : this(null) { }
        public RequiredAttribute(string errorMessage, InfoMessageType messageType = InfoMessageType.Error) { ErrorMessage = errorMessage; MessageType = messageType; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InlinePropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute { }

    /// <summary>
    /// Empty here, so it adds nothing to MonoBehaviour and fields Unity cannot serialize itself are
    /// not saved, unlike Odin, whose SerializedMonoBehaviour serializes them with the Odin
    /// serializer.
    /// </summary>
    public abstract class SerializedMonoBehaviour : MonoBehaviour { }
}

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute { }
}
