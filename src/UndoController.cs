using UnityEngine;

/// <summary>
/// Undo of shots: the grid's state is saved before every shot, and undo() brings back the state
/// before the last one. Only the grid goes back.
/// </summary>
public class UndoController : MonoBehaviour
{
    private IUndo _undo;
    private int _savedStates;

    public void init(IUndo undo)
    {
        _undo = undo;
        _savedStates = 0;
    }

    public void saveState()
    {
        _undo.saveState();
        _savedStates++;
    }

    public bool canUndo()
    {
        return _savedStates > 0;
    }

    public void undo()
    {
        if (canUndo())
        {
            _savedStates--;
            _undo.revertState();
        }
    }
}
