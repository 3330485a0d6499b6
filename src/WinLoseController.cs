/// <summary>
/// Decides a level's outcome: a win once no prison-group items remain, and a loss when the bird has
/// no bubbles left while prisons remain, or after touchDoom or sludgedBaby. Those two flags are
/// one-way and never reset. The two checks are separate, so both can be true at once.
/// </summary>
public class WinLoseController
{
    private BirdController _birdController;
    private CounterTypes _counterTypes;
    private bool isTouchedDoom = false;
    private bool isSludgedBaby = false;

    public WinLoseController(BirdController birdController, CounterTypes counterTypes)
    {
        _birdController = birdController;
        _counterTypes = counterTypes;
    }

    public bool isWinning() 
    {
        return _counterTypes.getCount(GroupTypes.prison) == 0;
    }

    public bool isLossing() 
    {
        return _birdController.getCountAvailableBubble() == 0 && _counterTypes.getCount(GroupTypes.prison) != 0 || isTouchedDoom || isSludgedBaby;
    }

    public void sludgedBaby()
    {
        this.isSludgedBaby = true;
    }

    public void touchDoom()
    {
        this.isTouchedDoom = true;
    }

    public bool getTouchedDoom()
    {
        return this.isTouchedDoom;
    }

    public bool getSludgedBaby()
    {
        return this.isSludgedBaby;
    }

}
