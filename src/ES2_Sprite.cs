using System.ComponentModel;

/// <summary>
/// Supports Sprite serialization/deserialization using the ES2 methods.
/// This class is not meant to be used directly, it's used by the ES2 system.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_Sprite : ES2Type
{
	public ES2_Sprite() : base(typeof(UnityEngine.Sprite)){ this.key = 31; }
	
	public override void Write(object data, ES2Writer writer)
	{
		UnityEngine.Sprite _data = (UnityEngine.Sprite)data;
		
		writer.Write(_data.texture);
		writer.Write(_data.rect);
		// Recovers the normalised pivot from the bounds, e.g. center.x -0.5 with extents.x 0.5
		// gives (1)/2+0.5 = 1.0, a right-edge pivot; zero-width bounds divide by zero.
		float pivotx = (-_data.bounds.center.x/_data.bounds.extents.x)/2 + 0.5f;
		float pivoty = (-_data.bounds.center.y/_data.bounds.extents.y)/2 + 0.5f;
		writer.Write(new UnityEngine.Vector2(pivotx,pivoty));
		// Pixels per unit, e.g. a 100-pixel-wide texture rect spanning 1 world unit gives 100.
		writer.Write(_data.textureRect.width/_data.bounds.size.x);
		writer.Write(_data.name);
	}
	
	public override object Read(ES2Reader reader)
	{
		// C# evaluates arguments left to right, so the reads must stay in the order Write wrote
		// them: texture, rect, pivot, pixels per unit, then name.
		UnityEngine.Sprite data = UnityEngine.Sprite.Create(reader.Read<UnityEngine.Texture2D>(),reader.Read<UnityEngine.Rect>(),reader.Read<UnityEngine.Vector2>(),reader.Read<float>());
		data.name = reader.Read<string>();
		
		return data;
	}
}
