/// <summary>
/// The national teams, in the order the team pick pages show them.
/// </summary>
public static class Nations
{
	/// <summary>
	/// Each call builds a new array of new Nationality objects, so a kit switched through
	/// uniformVariant on one result is not seen on another result; code that must share the picked
	/// kit has to keep one array.
	/// </summary>
	public static Nationality[] GetNations()
	{
		// The third argument marks a team with an away kit, which is true here for Brazil,
		// Germany, Argentina, England and Mexico. GetUniformTexture adds "_away" only for those,
		// so England's away kit loads "Textures/Uniforms/england_away", while Spain's away kit
		// still loads "Textures/Uniforms/spain".
		return new Nationality[]
		{
			new Nationality("Brazil", "brazil", true),
			new Nationality("Germany", "germany", true),
			new Nationality("Spain", "spain", false),
			new Nationality("Argentina", "argentina", true),
			new Nationality("France", "france", false),
			new Nationality("England", "england", true),
			new Nationality("Italy", "italy", false),
			new Nationality("Netherlands", "netherlands", false),
			new Nationality("Portugal", "portugal", false),
			new Nationality("Uruguay", "uruguay", false),
			new Nationality("Belgium", "belgium", false),
			new Nationality("Croatia", "croatia", false),
			new Nationality("Mexico", "mexico", true),
			new Nationality("USA", "usa", false),
			new Nationality("Colombia", "colombia", false),
			new Nationality("Chile", "chile", false),
			new Nationality("Switzerland", "switzerland", false),
			new Nationality("Russia", "russia", false),
			new Nationality("Japan", "japan", false),
			new Nationality("Korea", "korea", false),
			new Nationality("Australia", "australia", false),
			new Nationality("Nigeria", "nigeria", false),
			new Nationality("Ghana", "ghana", false),
			new Nationality("Cameroon", "cameroon", false),
			new Nationality("Ivory Coast", "ivory_coast", false),
			new Nationality("Algeria", "algeria", false),
			new Nationality("Iran", "iran", false),
			new Nationality("Greece", "greece", false),
			new Nationality("Ecuador", "ecuador", false),
			new Nationality("Costa Rica", "costa_rica", false),
			new Nationality("Honduras", "honduras", false),
			new Nationality("Bosnia", "bosnia", false)
		};
	}
}
