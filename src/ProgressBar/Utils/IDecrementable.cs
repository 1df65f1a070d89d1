namespace ProgressBar.Utils
{
	public interface IDecrementable
	{
		void DecrementValue(float dec);
	}
}
