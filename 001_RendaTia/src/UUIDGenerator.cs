using System;

namespace RendaTia
{
	public class UUIDGenerator
	{
		public static readonly UUIDGenerator Instance = new UUIDGenerator();

		public string GenerateUUID()
		{
			return Guid.NewGuid().ToString();
		}
	}
}
