using System;
using UnityEngine;

/// <summary>
/// Класс поп-апа, от которого наследуются все остальные.
/// </summary>
public abstract class AbstractPopUp : MonoBehaviour
{
	/// <summary>
	/// Трансформ, который отвечает за масштабирование.
	/// </summary>
	public Transform scaleTransform;
	/// <summary>
	/// Трансформ, который отвечает за позицию.
	/// </summary>
	public Transform positionTransform;
	/// <summary>
	/// Placeholder until init(id, ...) assigns the real identifier; ID returns this value if init
	/// was never called.
	/// </summary>
	private string m_PopUpID = "#NotInit";

	/// <summary>
	/// Анимация.
	/// </summary>
	private AnimationPopUp _animation;
	/// <summary>
	/// Задействован хотя бы раз.
	/// </summary>
	private bool _alredySetUp;

	public abstract void init();

	public string ID
	{
		get { return this.m_PopUpID; }
	}

	/// <summary> Установить информацию. Показать. </summary>
	public void show(EventArgs eventArgs)
	{
		// Throws InvalidCastException if the caller passes anything other than a
		// PopUpShowEventArgs.
		PopUpShowEventArgs showArgs = (PopUpShowEventArgs) eventArgs;
		this.prepareForShow(showArgs);
		// The animation component is created on the first show, so hide must not be called before
		// any show or _animation is still null.
		_animation.show(showArgs);
	}

	/// <summary> Скрыть. </summary>
	public void hide(EventArgs eventArgs)
	{
		PopUpHideEventArgs hideArgs = (PopUpHideEventArgs) eventArgs;
		this.prepareForHide(hideArgs);
		_animation.hide(hideArgs);
	}

	/// <summary>
	/// Scale is applied once here, before any show; each button manager is initialised with this
	/// pop-up's game object.
	/// </summary>
	protected void init(string id,params AbstractPopUpButtonManager[] managers)
	{
		this.setUpScale();

		this.m_PopUpID = id;

		foreach (AbstractPopUpButtonManager manager in managers)
		{
			manager.init(this.gameObject);

		}
	}

	/// <summary> Установить скейл, позицию, данные, анимацию. </summary>
	/// <param name="eventArgs"></param>
	private void prepareForShow(PopUpShowEventArgs eventArgs)
	{
		this.setUpData(eventArgs);
		this.setUpPosition(eventArgs.layer);
		// The animation component is added only on the first show and then reused; the flag is set
		// in finally, so a failed AddComponent is not retried.
		if (!this._alredySetUp){
			try{
				this._animation = this.gameObject.AddComponent<AnimationPopUp>();
			}catch (Exception exeption){
			    Debug.LogError("Function prepareForShow failed. Exception: " + exeption.Message + "\nStackTrac = " + exeption.StackTrace);
			}finally{
			    this._alredySetUp = true;
			}
		}
	}

	/// <summary> Завершить работу. </summary>
	/// <param name="eventArgs"></param>
	private void prepareForHide(PopUpHideEventArgs eventArgs)
	{
		this.finalizeData(eventArgs);
	}

	/// <summary> Установить информацию. </summary>
	/// <param name="eventArgs"></param>
	protected virtual void setUpData(PopUpShowEventArgs eventArgs) {}
	/// <summary> Установить масштаб. </summary>
	protected virtual void setUpScale()
	{
		// Checks run in order and the first matching ratio wins; any other ratio keeps the scale
		// set in the scene.
		if(CheckerAspectRatio.isNineBySixteen()){
			this.scaleTransform.localScale = new Vector3(0.78f,0.78f,1);
			return;
		}

		if(CheckerAspectRatio.isTwoByThree()){
			this.scaleTransform.localScale = new Vector3(0.9f,0.9f,1);
			return;
		}

		if(CheckerAspectRatio.isThreeByFour()){
			this.scaleTransform.localScale = new Vector3(0.95f,0.95f,1);
			return;
		}
	}
	/// <summary> Установить положение. </summary>
	/// <param name="layer"></param>
	protected virtual void setUpPosition(int layer)
	{
		// Each layer moves the pop-up 50 units toward the camera, so layer 2 sits at z = -100 and
		// is drawn in front of layer 1.
		this.positionTransform.localPosition = new Vector3(0, 0, -PopUpConsts.LayerDepth * layer);
	}
	/// <summary> Завершить работу с информацией. </summary>
	/// <param name="eventArgs"></param>
	protected virtual void finalizeData(PopUpHideEventArgs eventArgs){}
}
