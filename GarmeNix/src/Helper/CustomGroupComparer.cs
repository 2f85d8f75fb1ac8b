/*
 * Gives this internal comparer of Syncfusion GroupResult items a public parameterless constructor.
 */
using System.Collections.Generic;
using Syncfusion.DataSource.Extensions;

namespace GarmeNix.Helper
{
	partial class CustomGroupComparer: IComparer<GroupResult>
	{
		public CustomGroupComparer()
		{
		}
	}
}
