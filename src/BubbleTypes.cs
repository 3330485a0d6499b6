/*
 * Defines bubble kinds with explicit integer codes, a coarser group enum, and two interfaces: a
 * parser turns an XML node into a creator that builds an ItemContext.
 */
using UnityEngine;

public enum BubbleTypes
{
	Empty = -1,

	Cyan = 0,
	Yellow = 1,
	Red = 2,
	Green = 3,
	Orange = 4,
	Blue = 5,
	Pink = 6,

	/// <summary>
	/// Prison codes do not follow colour order, so no fixed offset maps a colour to its prison
	/// kind; for example, Cyan 0 maps to 17 but Blue 5 maps to 16.
	/// </summary>
	PrisonCyan = 17,
	PrisonYellow = 22,
	PrisonRed = 21,
	PrisonGreen = 18,
	PrisonOrange = 19,
	PrisonBlue = 16,
	PrisonPink = 20,

	Steel = 15,
	SteelPrison = 13,

	/// <summary>
	/// Plus codes are their colour plus 30, for example Red 2 gives 32.
	/// </summary>
	PlusCyan = 30,
	PlusYellow = 31,
	PlusRed = 32,
	PlusGreen = 33,
	PlusOrange = 34,
	PlusBlue = 35,
	PlusPink = 36,

	ToxicCyan = 40,
	ToxicYellow = 41,
	ToxicRed = 42,
	ToxicGreen = 43,
	ToxicOrange = 44,
	ToxicBlue = 45,
	ToxicPink = 46,

	Snow = 9,
	SnowPrison = 8,
	SnowToxic = 7,
	SneakPeek = 25,
	Sludge = 26,
	Star = 27,
	Doom = 28,
	StonePrison = 10,
	Stone = 11,
	Lightning = 12,
	Bats = 14,
	StoneBreaker = 37,
	TNT = 39,
	Mathcing = 38,
}

public enum GroupTypes
{
	colorCyan,
	colorYellow,
	colorRed,
	colorGreen,
	colorOrange,
	colorBlue,
	colorPink,
	prison,
	toxic,
	stone,
	steel,
	plus,
	sneekpeek,
	star,
	lightning,
	ice,
	bat,
	doom,
	sludge,
	none
}

public interface ItemCreator
{
	ItemContext Create();
}

public interface ItemParser
{
	ItemCreator Parse(System.Xml.XmlNode node);
}
