/*
 * Action result that renders several partial views one after another into the same response, in
 * the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
	public class MultipleViewResult : ActionResult
	{
		public IList<PartialViewResult> PartialViewResults { get; private set; }

		public MultipleViewResult()
		{
			this.PartialViewResults = new List<PartialViewResult>();
		}

		/// <summary>
		/// The list is always null on entry here, so this constructor creates it before copying the
		/// views in order.
		/// </summary>
		public MultipleViewResult(params PartialViewResult[] views)
		{
			if (PartialViewResults == null)
				PartialViewResults = new List<PartialViewResult>();
			foreach (var view in views)
				PartialViewResults.Add(view);
		}

		public void Add(PartialViewResult partialView)
		{
			this.PartialViewResults.Add(partialView);
		}

		public override void ExecuteResult(ControllerContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			int resultsCount = PartialViewResults.Count;
			for (int i = 0; i < resultsCount; i++)
			{
				PartialViewResult partialView = PartialViewResults[i];
				partialView.ExecuteResult(context);
				// ChunkSeparator goes only between views, so three views get two separators and a
				// single view gets none.
				if (i < resultsCount - 1)
					context.HttpContext.Response.Output.Write(ChunkSeparator);
			}
		}

		public const string ChunkSeparator = "";
	}
}
