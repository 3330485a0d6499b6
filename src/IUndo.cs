/*
 * Declares two parameterless calls, saveState and revertState, for implementers.
 */
using UnityEngine;

public interface IUndo {

	void saveState ();

	void revertState ();
}
