// Stand-in for the Il2CppDummyDll attributes that mark the tokens, field offsets and addresses of
// the scripts' members; they carry no behaviour.
using System;

namespace Il2CppDummyDll
{
    public class TokenAttribute : Attribute { public string Token; }

    public class FieldOffsetAttribute : Attribute { public string Offset; }

    public class AddressAttribute : Attribute { public string RVA, Offset, VA; }
}
