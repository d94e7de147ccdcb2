using UnityEngine;

/// <summary>
/// A national team: its name and the uniform texture, with an alternate kit for some teams.
/// </summary>
public class Nationality
{
	public enum Variant
	{
		Home,
		Away
	}

	public string name;
	public string uniform;
	public bool hasAlternateUniforms;
	public Variant uniformVariant = Variant.Home;

	public Nationality(string name, string uniform, bool hasAlternateUniforms)
	{
		this.name = name;
		this.uniform = uniform;
		this.hasAlternateUniforms = hasAlternateUniforms;
	}

	/// <summary>
	/// The name shown to other players, in tables and shares.
	/// </summary>
	public string GetShareNationName()
	{
		return name;
	}

	/// <summary>
	/// The kit texture from Resources; the away kit only for a team that has one.
	/// </summary>
	public Texture2D GetUniformTexture()
	{
		string path = "Textures/Uniforms/" + uniform;
		if (hasAlternateUniforms && uniformVariant == Variant.Away)
		{
			path += "_away";
		}
		return Resources.Load(path) as Texture2D;
	}
}
