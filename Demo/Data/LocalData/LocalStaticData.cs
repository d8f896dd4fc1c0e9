/*
 * Holds static lists of groups and users exposed through get-only properties.
 */
using System.Collections.Generic;
using Demo.Domain.Models;

namespace Demo.Data.LocalData
{
	public class LocalStaticData
	{
		public static List<GroupLocalEntity> groups { get; }
		public static List<UserLocalEntity> users { get; }
	}
}
