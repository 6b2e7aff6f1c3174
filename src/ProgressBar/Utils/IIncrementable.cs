/*
 * A contract for raising a value by a given float amount.
 */
namespace ProgressBar.Utils
{
	public interface IIncrementable
	{
		void IncrementValue (float inc);
	}
}
