/// <summary>
/// Strategies for how a bubble is removed. Every subclass shown calls the bubble's simpleDestroy
/// with the given delay. The baby variant also spawns a falling baby when releasePrison runs. The
/// toxic variant costs 3 on the bird's delta labels unless turnOnEffect(false) was called or the
/// antitoxin boost is owned.
/// </summary>
public abstract class DestroyBehaviour {
    /// <summary>
    /// This is true by default, and only ToxicBehaviour reads it.
    /// </summary>
    protected bool applyEffect = true;

    public abstract void destroy(Bubble bubble, float delay, BirdController birdCntroller);

    public virtual void releasePrison(Bubble bubble) {}

    public virtual void turnOnEffect(bool isActive) {
        applyEffect = isActive;
    }
}

public class SimpleDestroyBehaviour : DestroyBehaviour  {
    public override void destroy(Bubble bubble, float delay, BirdController birdCntroller) {
        
        bubble.simpleDestroy(delay);
    }
}


public class WithBabyDestroyBehaviour : DestroyBehaviour  {
    public override void destroy(Bubble bubble, float delay, BirdController birdCntroller) {
        bubble.simpleDestroy(delay);
    }

    public override void releasePrison(Bubble bubble) {
        // The baby is created at the bubble's world position.
        BabyCreator.runtime.createBaby(bubble.transform.position, "Falling");
    }
}

public class ToxicBehaviour : DestroyBehaviour {
    public override void destroy(Bubble bubble, float delay, BirdController birdCntroller) {

        bubble.simpleDestroy(delay);
        if (applyEffect && !BoostController.boostIsBought(BoostInfo.Type.B_ANTITOXIN)) {
            birdCntroller.updateDeltaLabels(-3);
        }
    }
}
