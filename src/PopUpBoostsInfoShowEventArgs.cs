/*
 * Show-event arguments that carry a list of Boost objects beside the base fields.
 */
using System.Collections.Generic;

public class PopUpBoostsInfoShowEventArgs : PopUpShowEventArgs
{
    public List<Boost> boosts;
}
