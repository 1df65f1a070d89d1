namespace ProgressBar.Utils
{
	public interface IIncrementable
	{
		void IncrementValue(float inc);
	}
}
