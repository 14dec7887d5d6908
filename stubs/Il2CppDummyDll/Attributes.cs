// Stand-in for Il2CppDumper's Il2CppDummyDll: the marker attributes that decompiled files carry.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TokenAttribute : Attribute { public string Token; }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AddressAttribute : Attribute { public string RVA; public string Offset; public string VA; }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FieldOffsetAttribute : Attribute { public string Offset; }
}
