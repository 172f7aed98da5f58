// Stand-in for Easy Save 2: the type table ES2Init fills, ES2Type with virtual Write/Read, and ES2Writer/ES2Reader
// over a binary stream for the values ES2_Sprite writes (float, string, Vector2, Rect, Texture2D). The built-in
// ES2_ types are bare subclasses: nothing in the game saves with ES2, it only registers types.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
}

public abstract class ES2Type
{
    public byte key;

    public ES2Type(Type type) { }

    public virtual void Write(object data, ES2Writer writer) { }
    public virtual object Read(ES2Reader reader) { return null; }
}

public class ES2Writer
{
    readonly BinaryWriter writer;

    // Stand-in only: the writer over a stream.
    public ES2Writer(Stream stream) { writer = new BinaryWriter(stream); }

    public void Write<T>(T param)
    {
        switch ((object)param)
        {
            case float f: writer.Write(f); break;
            case string s: writer.Write(s); break;
            case Vector2 v: writer.Write(v.x); writer.Write(v.y); break;
            case Rect r: writer.Write(r.x); writer.Write(r.y); writer.Write(r.width); writer.Write(r.height); break;
            case Texture2D t: writer.Write(t.name ?? ""); writer.Write(t.width); writer.Write(t.height); break;
            default: throw new NotSupportedException("ES2Writer: " + typeof(T).Name);
        }
    }
}

public class ES2Reader
{
    readonly BinaryReader reader;

    // Stand-in only: the reader over a stream.
    public ES2Reader(Stream stream) { reader = new BinaryReader(stream); }

    public T Read<T>()
    {
        Type t = typeof(T);
        object value;
        if (t == typeof(float)) value = reader.ReadSingle();
        else if (t == typeof(string)) value = reader.ReadString();
        else if (t == typeof(Vector2)) value = new Vector2(reader.ReadSingle(), reader.ReadSingle());
        else if (t == typeof(Rect)) value = new Rect(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        else if (t == typeof(Texture2D)) value = new Texture2D { name = reader.ReadString(), width = reader.ReadInt32(), height = reader.ReadInt32() };
        else throw new NotSupportedException("ES2Reader: " + t.Name);
        return (T)value;
    }
}

public sealed class ES2_BoneWeight : ES2Type { public ES2_BoneWeight() : base(typeof(BoneWeight)) { } }
public sealed class ES2_Bounds : ES2Type { public ES2_Bounds() : base(typeof(Bounds)) { } }
public sealed class ES2_BoxCollider : ES2Type { public ES2_BoxCollider() : base(typeof(BoxCollider)) { } }
public sealed class ES2_CapsuleCollider : ES2Type { public ES2_CapsuleCollider() : base(typeof(CapsuleCollider)) { } }
public sealed class ES2_Color : ES2Type { public ES2_Color() : base(typeof(Color)) { } }
public sealed class ES2_Color32 : ES2Type { public ES2_Color32() : base(typeof(Color32)) { } }
public sealed class ES2_Enum : ES2Type { public ES2_Enum() : base(typeof(Enum)) { } }
public sealed class ES2_Material : ES2Type { public ES2_Material() : base(typeof(Material)) { } }
public sealed class ES2_Matrix4x4 : ES2Type { public ES2_Matrix4x4() : base(typeof(Matrix4x4)) { } }
public sealed class ES2_Mesh : ES2Type { public ES2_Mesh() : base(typeof(Mesh)) { } }
public sealed class ES2_MeshCollider : ES2Type { public ES2_MeshCollider() : base(typeof(MeshCollider)) { } }
public sealed class ES2_Quaternion : ES2Type { public ES2_Quaternion() : base(typeof(Quaternion)) { } }
public sealed class ES2_Rect : ES2Type { public ES2_Rect() : base(typeof(Rect)) { } }
public sealed class ES2_SkinnedMeshRenderer : ES2Type { public ES2_SkinnedMeshRenderer() : base(typeof(SkinnedMeshRenderer)) { } }
public sealed class ES2_SphereCollider : ES2Type { public ES2_SphereCollider() : base(typeof(SphereCollider)) { } }
public sealed class ES2_Texture2D : ES2Type { public ES2_Texture2D() : base(typeof(Texture2D)) { } }
public sealed class ES2_Transform : ES2Type { public ES2_Transform() : base(typeof(Transform)) { } }
public sealed class ES2_Vector2 : ES2Type { public ES2_Vector2() : base(typeof(Vector2)) { } }
public sealed class ES2_Vector3 : ES2Type { public ES2_Vector3() : base(typeof(Vector3)) { } }
public sealed class ES2_Vector4 : ES2Type { public ES2_Vector4() : base(typeof(Vector4)) { } }
public sealed class ES2_bool : ES2Type { public ES2_bool() : base(typeof(bool)) { } }
public sealed class ES2_byte : ES2Type { public ES2_byte() : base(typeof(byte)) { } }
public sealed class ES2_char : ES2Type { public ES2_char() : base(typeof(char)) { } }
public sealed class ES2_decimal : ES2Type { public ES2_decimal() : base(typeof(decimal)) { } }
public sealed class ES2_double : ES2Type { public ES2_double() : base(typeof(double)) { } }
public sealed class ES2_float : ES2Type { public ES2_float() : base(typeof(float)) { } }
public sealed class ES2_int : ES2Type { public ES2_int() : base(typeof(int)) { } }
public sealed class ES2_long : ES2Type { public ES2_long() : base(typeof(long)) { } }
public sealed class ES2_sbyte : ES2Type { public ES2_sbyte() : base(typeof(sbyte)) { } }
public sealed class ES2_short : ES2Type { public ES2_short() : base(typeof(short)) { } }
public sealed class ES2_string : ES2Type { public ES2_string() : base(typeof(string)) { } }
public sealed class ES2_uint : ES2Type { public ES2_uint() : base(typeof(uint)) { } }
public sealed class ES2_ulong : ES2Type { public ES2_ulong() : base(typeof(ulong)) { } }
public sealed class ES2_ushort : ES2Type { public ES2_ushort() : base(typeof(ushort)) { } }
