using UnityEngine;
using UnityEngine.UI;
using ProgressBar.Utils;

namespace ProgressBar
{
	/// <summary>
	/// This script is responsable for managing each progress
	///  radial and it's value.
	/// It also triggers events when the progress is paused and/or completed.
	/// </summary>
	
	[RequireComponent(typeof(Image))]
	public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable
	{	
		private Image m_Fill;
		
		/// <summary>
		/// Target fill fraction, kept within 0 to 1; Value reports it as a rounded percentage, e.g.
		/// 0.456 gives 46.
		/// </summary>
		private float m_Value;
		public float Value 
		{
			get 
			{ 
				return Mathf.Round(m_Value * 100); 
			}
			set 
			{ 
				SetFillerSizeAsPercentage(value);
			}
		}
		
		/// <summary>
		/// Displayed fraction, which moves toward m_Value each frame.
		/// </summary>
		public float TransitoryValue 
		{ 
			get; 
			private set; 
		}
		
		public bool isDone 
		{ 
			get 
			{ 
				// Exact comparison works because every setter clamps to exactly 1.
				return m_Value == 1; 
			}
		}
		
		public bool isPaused 
		{ 
			get 
			{ 
				// True once the animation has caught up with the target.
				return TransitoryValue == m_Value; 
			}
		}
		
		#region UI Vars
		[SerializeField]
		private Text m_AttachedText;
		#endregion
		#region Behaviour Vars
		public float ProgressSpeed;
		public bool TriggerOnComplete;
		#endregion
		#region Behaviour Events
		[SerializeField]
		private OnCompleteEvent OnCompleteMethods;
		#endregion
		
		void Start()
		{
			//Get this progress radial image component,
			//which is the progress itself
			m_Fill = GetComponent<Image>();
			
			//Set the initial value to 0 (empty radial bar)
			m_Value = 0;
			// m_Fill is assigned here, so SetFillerSize needs Start to have run first.
			SetFillerSize(0);
		}

		void Update()
		{
			//This is for the transition of the progress radial when a 
			//value is gave (increasing or decreasing)
			//No more abrupt filling.

			if (TransitoryValue != m_Value)
			{
				var Gap = m_Value - TransitoryValue;
				if (Gap > 0)
				{
					// ProgressSpeed is in fractions per second: at 0.5, going from empty to full
					// takes 2 seconds. Overshoot snaps to the target.
					TransitoryValue += ProgressSpeed * Time.deltaTime;
					
					if (TransitoryValue >= m_Value) 
						TransitoryValue = m_Value;
				}
				else if (Gap < 0)
				{
					TransitoryValue -= ProgressSpeed * Time.deltaTime;
					
					if (TransitoryValue <= m_Value) 
						TransitoryValue = m_Value;
				}
				
				if (TransitoryValue >= 1)
					TransitoryValue = 1;
				else if (TransitoryValue < 0)
					TransitoryValue = 0;
				
				SetFillerSize(TransitoryValue);

				// Fires on the frame the display reaches 1. After that both values match, so the
				// outer check stops it from repeating.
				if (TriggerOnComplete && isPaused && isDone)
				{
					OnComplete();
				}
			}

		}

		/// <summary>
		/// Set the radial progress filler size
		/// </summary>
		/// <param name="fill">Fill.</param>
		public void SetFillerSize(float fill)
		{
			//Rounds the fill to an integer percentage and shows it in the attached text
			if (m_AttachedText)
				m_AttachedText.text = Mathf.RoundToInt(fill * 100).ToString() + " %"; 
			
			//Sets the progress bar size
			m_Fill.fillAmount = fill;
		}
		
		/// <summary>
		/// Set the radial progress filler size
		/// </summary>
		/// <param name="Percent">Percent.</param>
		public void SetFillerSizeAsPercentage(float Percent)
		{	
			//Sets the progress bar size
			m_Value = Percent / 100;
			// Input is 0 to 100 and gets clamped, e.g. 150 becomes 1. The display follows
			// gradually in Update.
			if (m_Value < 0)
				m_Value = 0;
			else if (m_Value > 1)
				m_Value = 1;
		}
		
		public void OnComplete()
		{
			//Calling all methods registered in the OnCompleteMethods variable
			OnCompleteMethods.Invoke ();
		}

		#region IIncrementable implementation

		public void IncrementValue (float inc)
		{
			// Takes percentage points, e.g. 25 adds 0.25.
			m_Value += (inc / 100);
			if (m_Value > 1)
				m_Value = 1;
		}

		#endregion

		#region IDecrementable implementation

		public void DecrementValue (float dec)
		{
			//Decreases the 'm_Value'
			m_Value -= (dec / 100);
			
			//Checks if value is smaller than 0(Lower Bounds) to reset it to 0
			if (m_Value < 0)
			{
				m_Value = 0;
			}
		}

		#endregion
	}
}
