/// <summary>
/// What an ItemCreator makes from a parsed level item: it adds itself to the level.
/// </summary>
public interface ItemContext
{
    void addTo(LevelStaticInfo level);
}
