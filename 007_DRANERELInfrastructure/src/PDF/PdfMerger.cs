/*
 * Gathers input PDF files in order and merges them into one output file using the PDF library.
 * Files are queued with AddFile or placed by page position with InsertFileAtPage; Merge then loads
 * the first file as the target, appends each later file into it, compresses, and saves. The
 * constructor throws unless the library reports itself unlocked, so a merger cannot exist without
 * a usable library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;

namespace DRANEREL.Infrastructure.PDF
{
	public class PdfMerger
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(PdfStamper));

		private readonly FileInfo _outputFile;
		private readonly IList<FileInfo> _inputFiles = new List<FileInfo>();
		private readonly PDFLibrary _library = new PDFLibrary(PDFLibrary.GetDLLFileName());
		private readonly PdfMergerIndexCalculator _calculator = new PdfMergerIndexCalculator();

		/// <summary>
		/// Unlocked must return exactly 1; anything else, including the 0 returned when the library
		/// is not loaded, throws.
		/// </summary>
		public PdfMerger(FileInfo outputFile)
		{
			_outputFile = outputFile;

			var unlocked = _library.Unlocked();

			if (unlocked != 1)
			{
				throw new Exception("PDF Library is not loaded.");
			}
		}

		/// <summary>
		/// Positions are 1-based and negatives count from the end; with three queued files page 1
		/// gives index 0 and page -1 gives index 2, so the file goes in before the current last
		/// file. An empty list always inserts at 0.
		/// </summary>
		public void InsertFileAtPage(FileInfo fileInfo, int page)
		{
			var i = _calculator.CalculateIndex(_inputFiles.Count, page);

			_inputFiles.Insert(i, fileInfo);
		}

		public void AddFile(FileInfo fileInfo)
		{
			_inputFiles.Add(fileInfo);
		}

		public void Merge()
		{
			var docs = new List<int>();

			try
			{
				// With no input files nothing is loaded and no output file is written.
				if (!_inputFiles.Any())
					return;

				var firstFile = _inputFiles.First();

				var result = _library.LoadFromFile(firstFile.FullName, "");

				if (result != 1)
				{
					throw new Exception($"PDF Library could not load {firstFile.FullName}, result is {result}");
				}

				var firstDoc = _library.SelectedDocument();

				if (firstDoc == 0)
				{
					throw new Exception($"PDF Library could not select document, result is {firstDoc}");
				}

				docs.Add(firstDoc);

				foreach (var file in _inputFiles.Skip(1))
				{
					result = _library.LoadFromFile(file.FullName, "");

					if (result != 1)
					{
						throw new Exception($"PDF Library could not load {file.FullName}, result is {result}");
					}

					var doc = _library.SelectedDocument();

					if (doc == 0)
					{
						throw new Exception($"PDF Library could not select document, result is {doc}");
					}

					// Loading a file makes it the selected document, so the first document has to
					// be selected again before MergeDocument so that the new document is appended
					// into it.
					result = _library.SelectDocument(firstDoc);
					if (result != 1)
					{
						throw new Exception($"PDF Library could not select document {firstDoc}, result is {result}");
					}

					result = _library.MergeDocument(doc);
					if (result != 1)
					{
						throw new Exception($"PDF Library could not merge document {doc}, result is {result}");
					}
				}

				// A compression failure is only logged; the merged file is still saved.
				result = _library.CompressContent();
				if (result != 1)
				{
					Logger.InfoFormat("PDF Library could not compress content, result is {0}", result);
				}

				result = _library.SaveToFile(_outputFile.FullName);
				if (result != 1)
				{
					throw new Exception($"PDF Library could not save to file {_outputFile.FullName}, result is {result}");
				}
			}
			finally
			{
				// Removes the documents recorded in the list from the library whether the merge
				// succeeded or threw.
				foreach (var doc in docs.Distinct())
				{
					var result = _library.RemoveDocument(doc);
					if (result != 1)
					{
						Logger.ErrorFormat("PDF Library could not remove document {0}, result is {1}", doc, result);
					}
				}
			}
		}
	}
}
