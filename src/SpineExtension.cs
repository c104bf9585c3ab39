using System.Runtime.CompilerServices;

/// <summary>
/// SetCompleteEvent sets THE complete handler of a Spine animation state: the handler given last
/// replaces the one before, so a seat that re-registers on every bet change still gets one call.
/// </summary>
public static class SpineExtension
{
    private class Holder
    {
        public Spine.AnimationState.TrackEntryDelegate handler;
    }

    private static readonly ConditionalWeakTable<Spine.AnimationState, Holder> handlers = new ConditionalWeakTable<Spine.AnimationState, Holder>();

    public static void SetCompleteEvent(this Spine.AnimationState state, Spine.AnimationState.TrackEntryDelegate handler)
    {
        Holder holder = handlers.GetOrCreateValue(state);
        if (holder.handler != null)
        {
            state.Complete -= holder.handler;
        }
        holder.handler = handler;
        state.Complete += handler;
    }
}
