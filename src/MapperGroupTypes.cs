/*
 * Builds a fixed table from each bubble type to the group tags it counts toward, and answers
 * lookups from that table. Plain colours map to their colour tag alone. Prison, plus and toxic
 * variants add a second tag after the colour, so one bubble counts for two groups. Steel, ice and
 * stone pair their material tag with prison or toxic. Empty, StoneBreaker, Mathcing and TNT map to
 * empty lists.
 */
using System.Collections.Generic;

public class MapperGroupTypes {
    /// <summary>
    /// Each type gets its own list instance. getCounterTypes hands out the stored list itself, so a
    /// caller that changes it alters every later lookup for that type.
    /// </summary>
    private Dictionary<BubbleTypes, List<GroupTypes>> map = new Dictionary<BubbleTypes, List<GroupTypes>>();
    public MapperGroupTypes() {
        // Dictionary.Add throws on a duplicate key, so each bubble type can be registered only
        // once. A new type needs exactly one new block here.
        List<GroupTypes> list = new List<GroupTypes>();
        map.Add(BubbleTypes.Empty, list);
        
        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorCyan);
        map.Add(BubbleTypes.Cyan, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorYellow);
        map.Add(BubbleTypes.Yellow, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorRed);
        map.Add(BubbleTypes.Red, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorGreen);
        map.Add(BubbleTypes.Green, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorOrange);
        map.Add(BubbleTypes.Orange, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorBlue);
        map.Add(BubbleTypes.Blue, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorPink);
        map.Add(BubbleTypes.Pink, list);
        //prison
        list = new List<GroupTypes>();
        // The colour tag comes first, then prison, so a PrisonCyan bubble counts for both
        // colorCyan and prison.
        list.Add(GroupTypes.colorCyan);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonCyan, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorYellow);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonYellow, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorRed);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonRed, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorGreen);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonGreen, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorOrange);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonOrange, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorBlue);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonBlue, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorPink);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.PrisonPink, list);
        //steel
        list = new List<GroupTypes>();
        // Steel carries no colour tag, so it never counts toward any colour group.
        list.Add(GroupTypes.steel);
        map.Add(BubbleTypes.Steel, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.steel);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.SteelPrison, list);
        //plus
        list = new List<GroupTypes>();
        // Plus variants pair the colour tag with plus, in the same order as the prison block.
        list.Add(GroupTypes.colorCyan);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusCyan, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorYellow);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusYellow, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorRed);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusRed, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorGreen);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusGreen, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorOrange);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusOrange, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorBlue);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusBlue, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorPink);
        list.Add(GroupTypes.plus);
        map.Add(BubbleTypes.PlusPink, list);
        //toxic
        list = new List<GroupTypes>();
        // Toxic variants count for their colour and for toxic.
        list.Add(GroupTypes.colorCyan);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicCyan, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorYellow);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicYellow, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorRed);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicRed, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorGreen);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicGreen, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorOrange);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicOrange, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorBlue);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicBlue, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.colorPink);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.ToxicPink, list);
        //ice
        list = new List<GroupTypes>();
        // Snow maps to the ice tag, and its prison and toxic variants add a second tag after ice.
        list.Add(GroupTypes.ice);
        map.Add(BubbleTypes.Snow, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.ice);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.SnowPrison, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.ice);
        list.Add(GroupTypes.toxic);
        map.Add(BubbleTypes.SnowToxic, list);
        //stone
        list = new List<GroupTypes>();
        // Stone, like steel, has no colour tag.
        list.Add(GroupTypes.stone);
        map.Add(BubbleTypes.Stone, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.stone);
        list.Add(GroupTypes.prison);
        map.Add(BubbleTypes.StonePrison, list);
        //sneakpeek
        list = new List<GroupTypes>();
        // The group tag is spelled sneekpeek, unlike the bubble type SneakPeek.
        list.Add(GroupTypes.sneekpeek);
        map.Add(BubbleTypes.SneakPeek,list);
        //sludge
        list = new List<GroupTypes>();
        list.Add(GroupTypes.sludge);
        map.Add(BubbleTypes.Sludge,list);
        //other
        list = new List<GroupTypes>();
        list.Add(GroupTypes.star);
        map.Add(BubbleTypes.Star, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.doom);
        map.Add(BubbleTypes.Doom, list);

        list = new List<GroupTypes>();
        list.Add(GroupTypes.lightning);
        map.Add(BubbleTypes.Lightning, list);


        list = new List<GroupTypes>();
        list.Add(GroupTypes.bat);
        map.Add(BubbleTypes.Bats, list);

        // These types are registered with empty lists, so a lookup succeeds but yields no groups
        // instead of throwing.
        list = new List<GroupTypes>();
        map.Add(BubbleTypes.StoneBreaker, list);

        list = new List<GroupTypes>();
        map.Add(BubbleTypes.Mathcing, list);
        //tnt
        list = new List<GroupTypes>();
        map.Add(BubbleTypes.TNT, list);
    }

    public List<GroupTypes> getCounterTypes(BubbleTypes bubbleTypes) {
        // The indexer throws KeyNotFoundException for any BubbleTypes value that was not added in
        // the constructor.
        return map[bubbleTypes];
    }
}
