namespace ProgressBar {
using UnityEngine;
using UnityEngine.UI;
using ProgressBar.Utils;

	/// <summary>
	/// Simple radial progress bar.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable{

		/// <summary>
		/// The Image fill shows TransitoryValue, which eases toward the target m_Value, always in
		/// 0..1.
		/// </summary>
		private Image m_Fill;
		private float m_Value;
		[SerializeField]
		private Text m_AttachedText;
		public float ProgressSpeed;
		public bool TriggerOnComplete;
		[SerializeField]
		private OnCompleteEvent OnCompleteMethods;

		public float Value
		{
			get
			{
				// Reports the target, not the displayed fill, as a rounded percent. For example,
				// 0.456 gives 46.
				return Mathf.Round(m_Value * 100);
			}
			set
			{
				SetFillerSizeAsPercentage(value);
			}
		}
		public float TransitoryValue { get; private set; }

		/// <summary>
		/// Gets a bool indicating on wether or not the progress bar is full or empty.
		/// </summary>
		/// <value><c>true</c> if this instance is done; otherwise, <c>false</c>.</value>
		public bool isDone
		{
			get
			{
				// An exact comparison holds because every setter clamps to exactly 1.
				return m_Value == 1;
			}
		}

		/// <summary>
		/// Gets a bool indicating on wether or not the progress bar is currently changing value.
		/// </summary>
		/// <value><c>true</c> if this instance is paused; otherwise, <c>false</c>.</value>
		public bool isPaused
		{
			get
			{
				return TransitoryValue == m_Value;
			}
		}

		// Use this for initialization
		void Start()
		{
			m_Fill = GetComponent<Image>();
			// Any target set before Start is reset to zero here.
			m_Value = 0f;
			SetFillerSize(0f);
		}

		// Update is called once per frame
		void Update()
		{
			if (TransitoryValue != m_Value) {					//If we are animating
				float diff = m_Value - TransitoryValue; 		//Getting difference (thus increment or decrement)
				if (diff > 0) {									//Incrementing
					// Moves at ProgressSpeed of the full bar per second. Overshoot snaps to the
					// target.
					TransitoryValue += ProgressSpeed * Time.deltaTime;
					if (TransitoryValue >= m_Value) {
						TransitoryValue = m_Value; 
					} 
				} else if (diff < 0) { 							//Decrementing
					TransitoryValue -= ProgressSpeed * Time.deltaTime;
					if (TransitoryValue <= m_Value) { 
						TransitoryValue = m_Value; 
					}
				}
				if (TransitoryValue >= 1.0f) {					//Clamps
					TransitoryValue = 1.0f;
				} else if (TransitoryValue < 0) { 
					TransitoryValue = 0; 
				}
				SetFillerSize(TransitoryValue);
				// Once the display reaches the target, the outer check fails on later frames, so
				// completion fires once per arrival at full.
				if (TriggerOnComplete) {
					if (isPaused && isDone) {
						OnComplete();
					}
				}
			}
		}
		/// <summary>
		/// Sets the size of the filler.
		/// </summary>
		/// <param name="fill">Should be a value between 0 and 1</param>
		public void SetFillerSize(float fill)
		{
			if (m_AttachedText) {
				// For example, a fill of 0.456 shows "46 %".
				m_AttachedText.text = Mathf.RoundToInt(fill*100).ToString() + " %";
			}
			m_Fill.fillAmount = fill;
		}

		/// <summary>
		/// Sets the size of the filler using a percent
		/// </summary>
		/// <param name="Percent">Should be a value between 0 and 100</param>
		public void SetFillerSizeAsPercentage(float Percent)
		{
			// The input is a percent. For example, 150 clamps to a full bar and -5 to empty.
			m_Value = Percent / 100;
			if (m_Value < 0) {
				m_Value = 0;
			} else if (m_Value > 1) {
				m_Value = 1;
			}
		}

		public void OnComplete(){
			OnCompleteMethods.Invoke();
		}

		#region IIncrementable implementation
		/// <summary>
		/// Increments the bar using the specified inc.
		/// </summary>
		/// <param name="inc">Should be a percentage between 0 and 100</param>
		public void IncrementValue(float inc)
		{
			// For example, adding 25 at 0.9 clamps to 1.
			m_Value += inc / 100;
			if (m_Value > 1) {
				m_Value = 1;
			}
		}
		#endregion

		#region IDecrementable implementation

		public void DecrementValue(float dec)
		{
			// Takes a percent, like IncrementValue. The result is floored at empty.
			m_Value -= dec / 100;
			if (m_Value < 0) { m_Value = 0; }
		}

		#endregion
	}
}
