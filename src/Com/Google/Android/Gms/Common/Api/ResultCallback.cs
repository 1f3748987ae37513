/*
 * Declares a callback that receives one result, constrained to Result types.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
		void onResult (R result);
	}
}
