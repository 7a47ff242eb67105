// Stand-in for the outside licensing library that the program links against. It is not the
// real library: it holds no licence state and always refuses, so the program stays
// unregistered and every licence check stays in force.
namespace BulkDomainWhois
{
	public static unsafe class LicenseCore
	{
		/// <summary>No licence state exists here.</summary>
		public static void* GetState()
		{
			return null;
		}

		/// <summary>No code that a check expects is ever reported.</summary>
		public static int GetStateCode(void* state, uint query)
		{
			return -1;
		}

		public static bool IsStateValid(void* state)
		{
			return false;
		}

		public static bool IsStateConsistent(void* state)
		{
			return false;
		}
	}
}
