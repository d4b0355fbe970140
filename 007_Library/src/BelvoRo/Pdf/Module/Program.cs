/*
 * Runs the PDF module as a child process that takes commands on standard input and answers on
 * standard output. Main collects lines into blocks ended by an empty line. It decodes each block
 * into a DataClass (from Base64 of UTF-8 when input is redirected), dispatches on its "command"
 * value to one handler, and writes the handler's DataClass back, Base64-encoded when output is
 * redirected, followed by an empty line. Open PDFs stay in mPdfFiles under keys chosen by the
 * caller across commands, until Close, CloseAll or exit. Long commands report progress and poll
 * for cancellation through two small shared-memory blocks guarded by a named mutex. Handlers
 * answer with resultCode "0" on success, a positive code for a rejected parameter, or "-1" with
 * the exception text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace BelvoRo.Pdf.Module
{
	class Program
	{

		/// <summary>
		/// Shared name for the cross-process mutex and the prefix of both shared-memory blocks; the
		/// client (BelvoRo.Pdf.Object) uses the same names.
		/// </summary>
		private static readonly string ModuleName = "BelvoRo.Pdf";
		/// <summary>
		/// The mutex keeps the base name even when an id is given, so all module instances share
		/// one mutex.
		/// </summary>
		private static readonly string MutexName = ModuleName;
		/// <summary>
		/// The retry delay between mutex attempts is drawn around 17 ms, within ±10 ms; see
		/// FluctuatingDelayForMutex.
		/// </summary>
		private static readonly int WaitRetryMutexMillisecond = 17;
		private static readonly int WaitRetryMutexFluctuatingRangeMillisecond = 10;
		private static readonly string SharedMemoryNameCancel = $"{ModuleName}.Cancel";
		private static readonly string SharedMemoryNameProgress = $"{ModuleName}.Progress";
		/// <summary>
		/// Both blocks are 64 bytes; progress uses bytes 0–7 and cancel uses byte 0.
		/// </summary>
		private static readonly int SharedMemoryBufferSize = 64;

		/// <summary>
		/// Command-line switch whose first value is appended to both shared-memory names.
		/// </summary>
		private static readonly string SWITCH_ID = "id";
		private static bool						debug						= false;
		/// <summary>
		/// Open PDFs by key, shared by all handlers for the life of the process.
		/// </summary>
		private static readonly Dictionary<string, PdfiumFile> mPdfFiles			= new Dictionary<string, PdfiumFile>();

		private static MemoryMappedFile mSharedMemoryProgress				= null;
		private static MemoryMappedFile mSharedMemoryCancel					= null;
		private static MemoryMappedViewAccessor	mAccessorProgress			= null;
		private static MemoryMappedViewAccessor	mAccessorCancel				= null;
		/// <summary>
		/// These start as the base names and get the id suffix in Main, so id 7 gives
		/// "BelvoRo.Pdf.Cancel.7".
		/// </summary>
		private static string mSharedMemoryNameCancel = SharedMemoryNameCancel;
		private static string mSharedMemoryNameProgress = SharedMemoryNameProgress;

		/// <summary>
		/// Used only for the retry jitter.
		/// </summary>
		private static Random mRandom = new Random();


		/// <summary>
		/// Reads requests from standard input as blocks of lines, each block ended by an empty
		/// line. It runs one command per block and writes one response per block, until "End"
		/// arrives or input ends.
		/// </summary>
		static void Main(string[] args)
		{
			// Starts as a no-op so the outer catch can call it even if setup fails before the real
			// writer exists; in that case nothing is written.
			Action<BelvoRo.Data.DataClass> responseAction = e => { };

			try
			{
				var parameters		= Library.Standard.ParseArgs(args);
				// Debug mode is on whenever the switch is present, whatever its value.
				debug				= parameters.ContainsKey("debug");

				// An id switch without a value leaves the names unchanged.
				if (parameters.ContainsKey(SWITCH_ID) && 0 < parameters[SWITCH_ID].Count)
				{
					mSharedMemoryNameCancel		= $"{mSharedMemoryNameCancel}.{parameters[SWITCH_ID][0]}";
					mSharedMemoryNameProgress	= $"{mSharedMemoryNameProgress}.{parameters[SWITCH_ID][0]}";
				}

				mSharedMemoryProgress	= OpenSharedMemory(mSharedMemoryNameProgress);
				mSharedMemoryCancel		= OpenSharedMemory(mSharedMemoryNameCancel);

				// Maps and views stay open until the finally block at the end of Main.
				mAccessorProgress		= mSharedMemoryProgress.CreateViewAccessor();
				mAccessorCancel			= mSharedMemoryCancel.CreateViewAccessor();


				var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
				// Redirected input is read as Base64; console input is read as plain text lines.
				var input			= Console.IsInputRedirected;
				var stdoutBase64	= Console.IsOutputRedirected;


				responseAction = resultData =>
				{
					var s = dataSaveLoad.GetSaveString(resultData);

					if (stdoutBase64)
					{
						// InsertLineBreaks keeps Base64 lines short and never produces a blank
						// line, so the empty line written next can only mean the end of a
						// response.
						s = Convert.ToBase64String(Encoding.UTF8.GetBytes(s), Base64FormattingOptions.InsertLineBreaks);
					}

					Console.Out.WriteLine(s);
					Console.Out.WriteLine(string.Empty);
				};


				bool	moduleEnd	= false;
				var		argsList	= new List<string>();

				// Reads to the end of input; a block still pending when input ends without a final
				// empty line is never run.
				foreach (var a in Library.IO.File.Iterate(Console.In))
				{
					if (string.IsNullOrEmpty(a))
					{
						var paramData	= new BelvoRo.Data.DataClass();

						try
						{
							if (input)
							{
								// Base64 lines are joined without separators before decoding,
								// because the line breaks are not part of the data.
								var		b64Data			= string.Join("", argsList);
								byte[]	utf8Bytes		= Convert.FromBase64String(b64Data);
								string	dataString		= Encoding.UTF8.GetString(utf8Bytes);

								if (debug)
								{
									// Debug mode appends each decoded request to a log file in the
									// working directory.
									using (var sw = new StreamWriter("__debug__.pdf.module.log", true))
									{
										sw.WriteLine("--------------------------------");
										sw.WriteLine(dataString);
										sw.WriteLine();
									}
								}

								dataSaveLoad.LoadString(paramData, dataString);
							}
							else
							{
								// Plain console input keeps its lines, joined again with CRLF.
								dataSaveLoad.LoadString(paramData, string.Join("\r\n", argsList));
							}
						}
						catch
						{

						}

						// A parse failure above is swallowed and leaves paramData empty, which
						// leads to the "command not specified" reply below; the buffer is cleared
						// in both cases.
						argsList.Clear();


						if (paramData.Exists("command"))
						{
							var command		= paramData.DataValue("command");
							var resultData	= new BelvoRo.Data.DataClass();


							// Each handler builds and returns its own DataClass; an unknown
							// command gets resultCode -1.
							switch (command)
							{
								case "ConvertToImage"			: resultData = ConvertToImage(paramData);				break;
								case "ConvertPageToImage"		: resultData = ConvertPageToImage(paramData);			break;
								case "ConvertFromImage"			: resultData = ConvertFromImage(paramData);				break;
								case "CreateRectOnText"			: resultData = CreateRectOnText(paramData);				break;
								case "GetPdfInfos"				: resultData = GetPdfInfos(paramData);					break;
								case "Open"						: resultData = Open(paramData);							break;
								case "Close"					: resultData = Close(paramData);						break;
								case "CloseAll"					: resultData = CloseAll(paramData);						break;
								case "ExtractText"				: resultData = ExtractText(paramData);					break;
								case "SplitPages"				: resultData = SplitPages(paramData);					break;
								case "BundlePages"				: resultData = BundlePages(paramData);					break;
								case "MergeFiles"				: resultData = MergeFiles(paramData);					break;
								case "RemovePages"				: resultData = RemovePages(paramData);					break;
								case "GetDocumentInfo"			: resultData = GetDocumentInfo(paramData);				break;
								case "GetDocumentProperties"	: resultData = GetDocumentProperties(paramData);		break;
								case "SetDocumentProperties"	: resultData = SetDocumentProperties(paramData);		break;
								case "RemoveDocumentProperties"	: resultData = RemoveDocumentProperties(paramData);		break;
								case "EmbedImage"				: resultData = EmbedImage(paramData);					break;
								case "GetImageObjectInfos"		: resultData = GetImageObjectInfos(paramData);			break;
								case "RemoveImageObject"		: resultData = RemoveImageObject(paramData);			break;
								// End sends no reply and stops the loop; open PDFs are then closed
								// in finally without saving.
								case "End"						: moduleEnd	= true;										break;
								default							:
									resultData.AddData("-1"					, "resultCode");
									resultData.AddData("対応していないコマンドです。 " + command	, "message");
									resultData.AddData(""					, "ex");
									break;
							}

							if (!moduleEnd)
							{
								// The command name is echoed into each reply except the reply to
								// End.
								resultData.AddData(command, "command");
								resultData.MoveData("command", 1);

								responseAction(resultData);
							}
						}
						else
						{
							var resultData	= new BelvoRo.Data.DataClass();
							resultData.AddData("-1"						, "resultCode"	);
							resultData.AddData("コマンドが指定されていません。", "message"		);
							resultData.AddData(""						, "ex"			);

							responseAction(resultData);
						}
					}
					else
					{
						argsList.Add(a);
					}

					// Only End stops reading; other failures are answered block by block.
					if (moduleEnd)
					{
						break;
					}
				}
			}
			catch (Exception ex)
			{
				try
				{
					// A failure while writing the error reply is ignored, so the cleanup in
					// finally still runs.
					responseAction(ErrorData(ex));
				}
				catch
				{

				}
			}
			finally
			{
				// On exit, every still-open PDF is closed with AutoSave off.
				foreach (var e in mPdfFiles.Values)
				{
					try
					{
						e.AutoSave = false;
						// AutoSave is turned off so pending edits are not written; a failing
						// Dispose does not stop the others.
						e.Dispose();
					}
					catch
					{

					}
				}

				// Views are disposed before their maps, each in its own try, so one failure does
				// not skip the rest.
				try { mAccessorCancel?.Dispose(); } catch { }
				try { mAccessorProgress?.Dispose(); } catch { }
				try { mSharedMemoryCancel?.Dispose(); } catch { }
				try { mSharedMemoryProgress?.Dispose(); } catch { }
			}
		}


		/// <summary>
		/// Under Mono a named map is private to one process, so on a non-Windows system the map is
		/// backed by a file of the same name in the temp folder, which the client maps too.
		/// </summary>
		private static MemoryMappedFile OpenSharedMemory(string name)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				// CreateOrOpen lets whichever side starts first create the block and the other
				// side open it.
				return MemoryMappedFile.CreateOrOpen(name, SharedMemoryBufferSize);
			}
			// OpenOrCreate on a file of the same name in the temp folder plays the same role.
			return MemoryMappedFile.CreateFromFile(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, null, SharedMemoryBufferSize);
		}

		private static void FluctuatingDelayForMutex()
		{
			// Random.Next's upper bound is exclusive, so the wait is 7 to 26 ms; the spread stops
			// two processes from retrying in lockstep.
			Task.Delay(mRandom.Next(WaitRetryMutexMillisecond - WaitRetryMutexFluctuatingRangeMillisecond, WaitRetryMutexMillisecond + WaitRetryMutexFluctuatingRangeMillisecond)).Wait();
		}

		/// <summary>
		/// Reads the cancel flag under the named mutex; long handlers check it before each item.
		/// </summary>
		private static bool IsCanceled
		{
			get
			{
				// Retries until the mutex is taken, with no timeout, so a holder that never lets
				// go blocks this call.
				while (true)
				{
					using (var mutex = new Library.Tasks.Mutex(MutexName))
					{
						if (mutex.WaitOneNonBlocking())
						{
							// The cancel flag is a bool at byte 0, written by the client.
							return mAccessorCancel.ReadBoolean(0);
						}
					}

					FluctuatingDelayForMutex();
				}
			}
		}

		/// <summary>
		/// Uses the same mutex as IsCanceled, so a reader holding that mutex sees both values
		/// together.
		/// </summary>
		private static void WriteProgress(int count, int max)
		{
			while (true)
			{
				using (var mutex = new Library.Tasks.Mutex(MutexName))
				{
					if (mutex.WaitOneNonBlocking())
					{
						// Progress is two Int32 values, count at byte 0 and max at byte 4: page 3
						// of 10 writes 3 and 10.
						mAccessorProgress.Write(0, count);
						mAccessorProgress.Write(4, max);
						break;
					}
				}

				FluctuatingDelayForMutex();
			}
		}


		#region 共通

		/// <summary>
		/// Returns the same object so a handler can write return Result(...).
		/// </summary>
		private static BelvoRo.Data.DataClass Result(BelvoRo.Data.DataClass resultData, string resultCode, string message)
		{
			resultData.AddData(resultCode, "resultCode");
			resultData.AddData(message, "message");
			return resultData;
		}

		private static BelvoRo.Data.DataClass ErrorData(Exception ex)
		{
			var errorData = new BelvoRo.Data.DataClass();

			errorData.AddData("-1"			, "resultCode"	);
			errorData.AddData(ex.Message	, "message"		);
			// The full exception text with stack trace goes into "ex"; "message" gets only the
			// message.
			errorData.AddData(ex.ToString(), "ex"			);

			return errorData;
		}

		/// <summary>
		/// 文字列のパラメーターの値 (無いか、子データなら null)
		/// </summary>
		private static string Param(BelvoRo.Data.DataClass paramData, string name)
		{
			// A missing name and a child thread both give null, so callers treat them alike.
			return paramData.DataType(name) == BelvoRo.Data.DataClass.eDataType.DATA ? paramData.DataValue(name) : null;
		}

		private static bool ParamBool(BelvoRo.Data.DataClass paramData, string name, bool defaultValue)
		{
			var value = Param(paramData, name)?.Trim().ToLower();
			// Empty or missing gives the default. "false", "0" and "off", in any case, give false;
			// any other text, such as "no", gives true.
			return string.IsNullOrEmpty(value) ? defaultValue : !(value == "false" || value == "0" || value == "off");
		}

		/// <summary>
		/// キーで開いているPDFを探す。無ければ resultCode 1 (キーなし) / 2 (見つからない) を設定して null を返す。
		/// </summary>
		private static PdfiumFile GetPdfFile(BelvoRo.Data.DataClass paramData, BelvoRo.Data.DataClass resultData)
		{
			var key = Param(paramData, "key");
			if (key == null)
			{
				// Codes 1 and 2 belong to this lookup, so handlers that call it number their own
				// errors from 3.
				Result(resultData, "1", "キーを指定してください。パラメーター: key");
				return null;
			}
			if (!mPdfFiles.ContainsKey(key))
			{
				Result(resultData, "2", "指定されたキーのPDFファイルは見つかりません。キーが間違っている、指定のキーでPDFファイルをオープンしていない、などが考えられます。キー: " + key);
				return null;
			}
			return mPdfFiles[key];
		}

		private static List<int> GetTargetPages(PdfiumFile pdfFile, string page)
		{
			var targetPages = new Dictionary<int, bool>();
			// The dictionary is used as a set, so the result is ascending with no duplicates, and
			// empty when the page text names no valid page.
			pdfFile.ParseTargetPages(page, targetPages);
			return targetPages.Keys.OrderBy(p => p).ToList();
		}

		/// <summary>
		/// ファイルのフォルダーが無ければ作る。失敗したら false。
		/// </summary>
		private static bool CreateFolderOf(string fileName)
		{
			try
			{
				// A bare file name has no folder part and counts as success without creating
				// anything.
				var dir = Path.GetDirectoryName(fileName);
				if (!string.IsNullOrEmpty(dir))
				{
					Directory.CreateDirectory(dir);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// ページごとの出力ファイル名。接尾辞の書式 (例 "_{0:000}") があればページ番号を付け、無ければ複数ページの時だけ "_0001" の形で付ける。
		/// </summary>
		private static string PageFileName(string fileName, string suffixFormat, int pageNo, bool multiple)
		{
			// Example for page 3 of "C:\out\a.pdf": "C:\out\a.pdf" when only one page is written,
			// "C:\out\a_0003.pdf" when several are, or "C:\out\a_003.pdf" with the format
			// "_{0:000}".
			if (string.IsNullOrEmpty(suffixFormat))
			{
				if (!multiple)
				{
					return fileName;
				}
				suffixFormat = "_{0:0000}";
			}
			return Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + string.Format(suffixFormat, pageNo) + Path.GetExtension(fileName));
		}

		private static void AddRect(BelvoRo.Data.DataClass data, PdfiumFile.TextElement element)
		{
			data.AddData(element.X.ToString(), "X");
			data.AddData(element.Y.ToString(), "Y");
			data.AddData(element.Width.ToString(), "Width");
			data.AddData(element.Height.ToString(), "Height");
		}

		#endregion


		/// <summary>
		/// PDFの全ページを画像 (TIFF) にする。
		/// </summary>
		private static BelvoRo.Data.DataClass ConvertToImage(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var inputPdfFileName = Param(paramData, "inputPdfFileName");
				if (string.IsNullOrEmpty(inputPdfFileName))
				{
					return Result(resultData, "1", "入力PDFファイル名を指定してください。パラメーター: inputPdfFileName");
				}

				var outputImageFolderName = Param(paramData, "outputImageFolderName");
				if (string.IsNullOrEmpty(outputImageFolderName))
				{
					return Result(resultData, "2", "出力画像フォルダー名を指定してください。パラメーター: outputImageFolderName");
				}

				// dpi is parsed with the current culture and must be above zero.
				if (!double.TryParse(Param(paramData, "dpi"), out var dpi) || dpi <= 0)
				{
					return Result(resultData, "3", "解像度に使用できない値です。パラメーター: dpi " + Param(paramData, "dpi"));
				}

				if (!File.Exists(inputPdfFileName))
				{
					return Result(resultData, "4", "指定された入力PDFファイルが存在しません。入力PDFファイル名: " + inputPdfFileName);
				}

				try
				{
					Directory.CreateDirectory(outputImageFolderName);
				}
				catch
				{
					return Result(resultData, "5", "出力画像フォルダーの作成に失敗しました。出力画像フォルダー名: " + outputImageFolderName);
				}

				PdfiumFile pdfFile = null;

				try
				{
					// This file is opened only for this command and is not registered in
					// mPdfFiles.
					pdfFile = new PdfiumFile(inputPdfFileName) { Debug = debug };
				}
				catch (Exception e)
				{
					return Result(resultData, "6", "PDFファイルのオープンに失敗しました。入力PDFファイル名: " + inputPdfFileName + "\n" + e.Message);
				}

				using (pdfFile)
				{
					var imageFileNames	= new BelvoRo.Data.DataClass();
					var pageCount		= pdfFile.PageCount;

					foreach (var pageNo in Enumerable.Range(1, pageCount))
					{
						// Cancellation is checked before each page. Pages already written stay on
						// disk, and the reply carries code 7 without the file list.
						if (IsCanceled)
						{
							return Result(resultData, "7", "キャンセルされました。");
						}
						// Each file name returned by ConvertPageToTiff is added unnamed, in page
						// order; the smoothing flags default to off.
						imageFileNames.AddData(pdfFile.ConvertPageToTiff(pageNo, outputImageFolderName, dpi, ParamBool(paramData, "smoothText", false), ParamBool(paramData, "smoothImage", false), ParamBool(paramData, "smoothPath", false)), "");
						WriteProgress(pageNo, pageCount);
					}

					Result(resultData, "0", "");
					resultData.SetThread("imageFileNames", imageFileNames);
				}
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// 開いているPDFのページを画像 (TIFF) にする。
		/// </summary>
		private static BelvoRo.Data.DataClass ConvertPageToImage(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				// GetPdfFile writes its own codes 1 or 2 into resultData, which is returned as is.
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var outputImageFolderName = Param(paramData, "outputImageFolderName");
				if (string.IsNullOrEmpty(outputImageFolderName))
				{
					return Result(resultData, "4", "出力画像フォルダー名を指定してください。パラメーター: outputImageFolderName");
				}

				if (!double.TryParse(Param(paramData, "dpi"), out var dpi) || dpi <= 0)
				{
					return Result(resultData, "5", "解像度に使用できない値です。パラメーター: dpi " + Param(paramData, "dpi"));
				}

				// page accepts "All" or one number, checked against the open file's page count.
				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "6", "指定されたページは存在しません。ページ: " + page);
				}

				try
				{
					Directory.CreateDirectory(outputImageFolderName);
				}
				catch
				{
					return Result(resultData, "7", "出力画像フォルダーの作成に失敗しました。出力画像フォルダー名: " + outputImageFolderName);
				}

				var imageFileNames = new BelvoRo.Data.DataClass();

				foreach (var i in Enumerable.Range(0, targetPages.Count))
				{
					if (IsCanceled)
					{
						return Result(resultData, "8", "キャンセルされました。");
					}
					imageFileNames.AddData(pdfFile.ConvertPageToTiff(targetPages[i], outputImageFolderName, dpi, ParamBool(paramData, "smoothText", false), ParamBool(paramData, "smoothImage", false), ParamBool(paramData, "smoothPath", false)), "");
					// Progress counts target pages done, not page numbers: page 7 as the only
					// target writes 1 and 1.
					WriteProgress(i + 1, targetPages.Count);
				}

				Result(resultData, "0", "");
				resultData.SetThread("imageFileNames", imageFileNames);
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// 画像ファイルからPDFを作る。
		/// </summary>
		private static BelvoRo.Data.DataClass ConvertFromImage(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var inputImageFileNames = paramData.Thread("inputImageFileNames");
				if (inputImageFileNames == null || inputImageFileNames.DataCount == 0)
				{
					return Result(resultData, "1", "入力画像ファイル名を指定してください。パラメーター: inputImageFileNames");
				}
				// File names are the values of the child items, in key order.
				var imageFileNames = inputImageFileNames.Key.Select(k => inputImageFileNames.DataValue(k)).ToList();

				var outputPdfFileName = Param(paramData, "outputPdfFileName");
				if (string.IsNullOrEmpty(outputPdfFileName))
				{
					return Result(resultData, "2", "出力PDFファイル名を指定してください。パラメーター: outputPdfFileName");
				}

				// Every input is checked before anything is written.
				foreach (var imageFileName in imageFileNames)
				{
					if (!File.Exists(imageFileName))
					{
						return Result(resultData, "3", "指定された入力画像ファイルが存在しません。入力画像ファイル名: " + imageFileName);
					}
				}

				if (!CreateFolderOf(outputPdfFileName))
				{
					return Result(resultData, "4", "出力PDFファイルのフォルダー作成に失敗しました。出力PDFファイル名: " + outputPdfFileName);
				}

				// ConvertImageToPdf gets WriteProgress and the cancel check as callbacks; a false
				// return from it is reported as cancellation.
				if (!PdfiumFile.ConvertImageToPdf(imageFileNames, outputPdfFileName, ParamBool(paramData, "grayScale", false), WriteProgress, () => IsCanceled))
				{
					return Result(resultData, "5", "キャンセルされました。");
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// PDFのページの画像 (PNG) とテキストの矩形を載せたHTMLを作る。
		/// </summary>
		private static BelvoRo.Data.DataClass CreateRectOnText(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var inputPdfFileName = Param(paramData, "inputPdfFileName");
				if (string.IsNullOrEmpty(inputPdfFileName))
				{
					return Result(resultData, "1", "入力PDFファイル名を指定してください。パラメーター: inputPdfFileName");
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "2", "ページを指定してください。パラメーター: page");
				}

				if (!double.TryParse(Param(paramData, "dpi"), out var dpi) || dpi <= 0)
				{
					return Result(resultData, "3", "解像度に使用できない値です。パラメーター: dpi " + Param(paramData, "dpi"));
				}

				if (!File.Exists(inputPdfFileName))
				{
					return Result(resultData, "4", "指定された入力PDFファイルが存在しません。入力PDFファイル名: " + inputPdfFileName);
				}

				// HTMLファイル名が無ければ入力PDFファイル名の拡張子を .html にする
				var outputHtmlFileName = Param(paramData, "outputHtmlFileName");
				if (string.IsNullOrEmpty(outputHtmlFileName))
				{
					outputHtmlFileName = Path.ChangeExtension(inputPdfFileName, ".html");
				}

				if (!CreateFolderOf(outputHtmlFileName))
				{
					return Result(resultData, "5", "出力HTMLファイルのフォルダー作成に失敗しました。出力HTMLファイル名: " + outputHtmlFileName);
				}

				PdfiumFile pdfFile = null;

				try
				{
					pdfFile = new PdfiumFile(inputPdfFileName) { Debug = debug };
				}
				catch (Exception e)
				{
					return Result(resultData, "6", "PDFファイルのオープンに失敗しました。入力PDFファイル名: " + inputPdfFileName + "\n" + e.Message);
				}

				// A temp work folder with a fresh GUID name holds the intermediate TIFF and PNG
				// files.
				var workFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

				using (pdfFile)
				{
					var targetPages = GetTargetPages(pdfFile, page);
					if (targetPages.Count == 0)
					{
						return Result(resultData, "7", "指定されたページは存在しません。ページ: " + page);
					}

					var htmlFileNames = new BelvoRo.Data.DataClass();

					try
					{
						// finally deletes the work folder also on cancel or exception, ignoring
						// failures.
						Directory.CreateDirectory(workFolder);

						foreach (var i in Enumerable.Range(0, targetPages.Count))
						{
							if (IsCanceled)
							{
								return Result(resultData, "8", "キャンセルされました。");
							}

							// ページの画像は TIFF で書き出されるので、HTML に載せる前に PNG にする
							var tiffFileName	= pdfFile.ConvertPageToTiff(targetPages[i], workFolder, dpi);
							var pngFileName		= Path.ChangeExtension(tiffFileName, ".png");
							using (var image = Image.FromFile(tiffFileName))
							{
								image.Save(pngFileName, ImageFormat.Png);
							}

							// One HTML file per page, named through PageFileName as the split
							// files are.
							var htmlFileName = PageFileName(outputHtmlFileName, Param(paramData, "htmlFileNameSuffixFormat"), targetPages[i], 1 < targetPages.Count);
							// The same page's text runs are laid over the PNG at the same dpi.
							pdfFile.CreateRectOnText(pngFileName, pdfFile.ExtractText(targetPages[i]), htmlFileName, dpi);
							htmlFileNames.AddData(htmlFileName, "");
							WriteProgress(i + 1, targetPages.Count);
						}
					}
					finally
					{
						try { Directory.Delete(workFolder, true); } catch { }
					}

					Result(resultData, "0", "");
					resultData.SetThread("htmlFileNames", htmlFileNames);
				}
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Lists every open PDF as key → file name, sorted by key.
		/// </summary>
		private static BelvoRo.Data.DataClass GetPdfInfos(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				Result(resultData, "0", "");

				var pdfInfos = resultData.CreateThread("pdfInfos");

				foreach (var pair in mPdfFiles.OrderBy(a => a.Key))
				{
					// Each entry is named by its key and holds the file name.
					pdfInfos.AddData(pair.Value.FileName, pair.Key);
				}
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Registers a PDF under a caller-chosen key.
		/// </summary>
		private static BelvoRo.Data.DataClass Open(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFileName = Param(paramData, "pdfFileName");
				if (string.IsNullOrEmpty(pdfFileName))
				{
					return Result(resultData, "1", "PDFファイル名を指定してください。パラメーター: pdfFileName");
				}

				var key = Param(paramData, "key");
				// Only a missing key is rejected; an empty string is accepted as a key.
				if (key == null)
				{
					return Result(resultData, "2", "キーを指定してください。パラメーター: key");
				}

				foreach (var e in mPdfFiles.Values)
				{
					// Paths are compared as given, ignoring case, so one spelling of a path cannot
					// be opened under two keys.
					if (e.FileName.ToLower() == pdfFileName.ToLower())
					{
						return Result(resultData, "3", "指定されたPDFファイルは既にオープンされています。キー: " + key + " PDFファイル名: " + pdfFileName);
					}
				}

				// The extension check ignores case, so ".PDF" passes.
				if (Path.GetExtension(pdfFileName).ToLower() != ".pdf")
				{
					return Result(resultData, "4", "対応しているPDFファイルの拡張子は .pdf です。PDFファイル名: " + pdfFileName);
				}

				if (!File.Exists(pdfFileName))
				{
					return Result(resultData, "5", "指定されたPDFファイルが存在しません。PDFファイル名: " + pdfFileName);
				}

				// Reusing an existing key closes the PDF previously held under it.
				if (mPdfFiles.ContainsKey(key))
				{
					try
					{
						mPdfFiles[key].Dispose();
						// The entry is removed only after Dispose succeeds; on failure the old
						// entry stays and code 6 is returned.
						mPdfFiles.Remove(key);
					}
					catch (Exception ce)
					{
						return Result(resultData, "6", "指定されたキーのPDFファイルのクローズに失敗しました。キー: " + key + "\n" + ce.Message);
					}
				}

				try
				{
					// The key is assigned only if the constructor succeeds, so a failed open
					// leaves the key free.
					mPdfFiles[key] = new PdfiumFile(pdfFileName) { Debug = debug };
				}
				catch (Exception e)
				{
					return Result(resultData, "7", "PDFファイルのオープンに失敗しました。PDFファイル名: " + pdfFileName + "\n" + e.Message);
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Closes the PDF under a key. Changes are saved unless "autoSave" is "false", "0" or "off".
		/// </summary>
		private static BelvoRo.Data.DataClass Close(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				try
				{
					// AutoSave defaults to true; ParamBool decides which values count as false.
					pdfFile.AutoSave = ParamBool(paramData, "autoSave", true);
					pdfFile.Close();
					// The entry is removed only after Close returns; a failing Close leaves it
					// registered.
					mPdfFiles.Remove(Param(paramData, "key"));
				}
				catch (Exception ce)
				{
					return Result(resultData, "3", "指定されたキーのPDFファイルのクローズに失敗しました。キー: " + Param(paramData, "key") + "\n" + ce.Message);
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Closes every open PDF. Failures are collected and do not stop the loop.
		/// </summary>
		private static BelvoRo.Data.DataClass CloseAll(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var autoSave		= ParamBool(paramData, "autoSave", true);
				var noCloseKeyList	= new List<string>();

				// Keys are copied to an array because entries are removed inside the loop.
				foreach (var k in mPdfFiles.Keys.ToArray())
				{
					try
					{
						mPdfFiles[k].AutoSave = autoSave;
						mPdfFiles[k].Close();
						mPdfFiles.Remove(k);
					}
					catch
					{
						// A file that fails to close stays open and registered, and its key is
						// listed in the code 1 message.
						noCloseKeyList.Add(k);
					}
				}

				if (noCloseKeyList.Count > 0)
				{
					return Result(resultData, "1", "PDFファイルのクローズに失敗しました。キー: " + string.Join(", ", noCloseKeyList));
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Returns the text runs of each page (Pages/page/n/Text,X,Y,Width,Height in mm) and, for the
		/// rectangles of textRectInfos (Page/All/name/X,Y,BottomRightX,BottomRightY), the runs whose
		/// centre lies inside each one (Pages/page/Rect/name/Texts).
		/// </summary>
		private static BelvoRo.Data.DataClass ExtractText(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "4", "指定されたページは存在しません。ページ: " + page);
				}

				// Rectangles are optional; without textRectInfos only the text runs are returned.
				var textRects = paramData.Thread("textRectInfos")?.Thread("Page");
				var pagesData = new BelvoRo.Data.DataClass();

				foreach (var pageNo in targetPages)
				{
					var pageData = pagesData.CreateThread(pageNo.ToString());
					// Rounding is applied before both the output and the rectangle matching.
					var elements = pdfFile.ExtractText(pageNo).Select(e => e.Rounding()).ToList();

					foreach (var element in elements)
					{
						var elementData = pageData.CreateThread("");
						elementData.AddData(element.Text, "Text");
						AddRect(elementData, element);
					}

					if (textRects == null)
					{
						continue;
					}

					var rectData = pageData.CreateThread("Rect");

					// Rectangles under "All" apply to each target page, followed by those under
					// the page's number; a missing group is skipped.
					foreach (var rects in new[] { textRects.Thread("All"), textRects.Thread(pageNo.ToString()) }.Where(r => r != null))
					{
						foreach (var name in rects.Key)
						{
							var rect = rects.Thread(name);
							double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
							// Coordinates are parsed with the invariant culture, unlike dpi and
							// x/y in other handlers, so "12.5" means twelve and a half regardless
							// of locale.
							if (rect == null
								|| !double.TryParse(rect.DataValue("X"), NumberStyles.Float, CultureInfo.InvariantCulture, out x1)
								|| !double.TryParse(rect.DataValue("Y"), NumberStyles.Float, CultureInfo.InvariantCulture, out y1)
								|| !double.TryParse(rect.DataValue("BottomRightX"), NumberStyles.Float, CultureInfo.InvariantCulture, out x2)
								|| !double.TryParse(rect.DataValue("BottomRightY"), NumberStyles.Float, CultureInfo.InvariantCulture, out y2))
							{
								// A bad rectangle returns a fresh DataClass with code 5, so runs
								// gathered for earlier pages are dropped.
								return Result(new BelvoRo.Data.DataClass(), "5", "領域指定の座標に使用できない値があります。領域名: " + name);
							}

							var texts = rectData.CreateThread(name).CreateThread("Texts");

							// A run is kept when its centre lies inside the rectangle, edges
							// included: X 10 and Width 20 put the centre at 20, which is inside x
							// 15 to 25.
							foreach (var element in elements.Where(e => x1 <= e.X + e.Width / 2 && e.X + e.Width / 2 <= x2 && y1 <= e.Y + e.Height / 2 && e.Y + e.Height / 2 <= y2))
							{
								texts.AddData(element.Text, "");
							}
						}
					}
				}

				Result(resultData, "0", "");
				// PageCount is the whole document's count, not the number of pages returned.
				resultData.AddData(pdfFile.PageCount.ToString(), "PageCount");
				resultData.SetThread("Pages", pagesData);
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Writes each target page to a PDF of its own.
		/// </summary>
		private static BelvoRo.Data.DataClass SplitPages(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var splitedFileName = Param(paramData, "splitedFileName");
				if (string.IsNullOrEmpty(splitedFileName))
				{
					return Result(resultData, "4", "切り出すPDFファイル名を指定してください。パラメーター: splitedFileName");
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "5", "指定されたページは存在しません。ページ: " + page);
				}

				if (!CreateFolderOf(splitedFileName))
				{
					return Result(resultData, "6", "切り出すPDFファイルのフォルダー作成に失敗しました。PDFファイル名: " + splitedFileName);
				}

				var splitedFileNames = new BelvoRo.Data.DataClass();

				foreach (var i in Enumerable.Range(0, targetPages.Count))
				{
					if (IsCanceled)
					{
						return Result(resultData, "7", "キャンセルされました。");
					}
					// With one target page and no suffix format, the file is written under
					// splitedFileName itself.
					var fileName = PageFileName(splitedFileName, Param(paramData, "splitedFileNameSuffixFormat"), targetPages[i], 1 < targetPages.Count);
					// Each page is written straight to its own file; the open document is not
					// changed.
					pdfFile.SplitPage(targetPages[i], fileName);
					splitedFileNames.AddData(fileName, "");
					WriteProgress(i + 1, targetPages.Count);
				}

				Result(resultData, "0", "");
				resultData.SetThread("splitedFileNames", splitedFileNames);
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Puts the target pages at the head or tail of another PDF, created when missing.
		/// </summary>
		private static BelvoRo.Data.DataClass BundlePages(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var bundledPdfFileName = Param(paramData, "bundledPdfFileName");
				if (string.IsNullOrEmpty(bundledPdfFileName))
				{
					return Result(resultData, "4", "まとめ先のPDFファイル名を指定してください。パラメーター: bundledPdfFileName");
				}

				// A missing bundlePosition means tail; the value is compared in lower case.
				var bundlePosition = (Param(paramData, "bundlePosition") ?? "tail").ToLower();
				if (bundlePosition != "head" && bundlePosition != "tail")
				{
					return Result(resultData, "5", "まとめる位置は head か tail を指定してください。パラメーター: bundlePosition " + bundlePosition);
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "6", "指定されたページは存在しません。ページ: " + page);
				}

				if (!CreateFolderOf(bundledPdfFileName))
				{
					return Result(resultData, "7", "まとめ先のPDFファイルのフォルダー作成に失敗しました。PDFファイル名: " + bundledPdfFileName);
				}

				// The open document is only read; the pages are written into bundledPdfFileName.
				pdfFile.BundlePages(targetPages, bundledPdfFileName, bundlePosition == "head");

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Puts the pages of several PDFs, in order, at the head or tail of one PDF, created when missing.
		/// </summary>
		private static BelvoRo.Data.DataClass MergeFiles(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var inputPdfFileNames = paramData.Thread("inputPdfFileNames");
				if (inputPdfFileNames == null || inputPdfFileNames.DataCount == 0)
				{
					return Result(resultData, "1", "入力PDFファイル名を指定してください。パラメーター: inputPdfFileNames");
				}
				// Files are merged in the key order of the items.
				var pdfFileNames = inputPdfFileNames.Key.Select(k => inputPdfFileNames.DataValue(k)).ToList();

				var mergedPdfFileName = Param(paramData, "mergedPdfFileName");
				if (string.IsNullOrEmpty(mergedPdfFileName))
				{
					return Result(resultData, "2", "まとめ先のPDFファイル名を指定してください。パラメーター: mergedPdfFileName");
				}

				var bundlePosition = (Param(paramData, "bundlePosition") ?? "tail").ToLower();
				if (bundlePosition != "head" && bundlePosition != "tail")
				{
					return Result(resultData, "3", "まとめる位置は head か tail を指定してください。パラメーター: bundlePosition " + bundlePosition);
				}

				foreach (var pdfFileName in pdfFileNames)
				{
					if (!File.Exists(pdfFileName))
					{
						return Result(resultData, "4", "指定された入力PDFファイルが存在しません。入力PDFファイル名: " + pdfFileName);
					}
				}

				if (!CreateFolderOf(mergedPdfFileName))
				{
					return Result(resultData, "5", "まとめ先のPDFファイルのフォルダー作成に失敗しました。PDFファイル名: " + mergedPdfFileName);
				}

				// The input files are opened on their own, separately from mPdfFiles.
				PdfiumFile.MergeFiles(pdfFileNames, mergedPdfFileName, bundlePosition == "head");

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Removes the target pages; the change is saved on Close.
		/// </summary>
		private static BelvoRo.Data.DataClass RemovePages(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "4", "指定されたページは存在しません。ページ: " + page);
				}

				// Pages are removed from the open document only; the file changes when it is saved
				// on Close.
				pdfFile.RemovePages(targetPages);

				Result(resultData, "0", "");
				// This is the page count after the removal.
				resultData.AddData(pdfFile.PageCount.ToString(), "PageCount");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Returns the file name, version, page count and the standard document information items.
		/// </summary>
		private static BelvoRo.Data.DataClass GetDocumentInfo(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				Result(resultData, "0", "");
				resultData.AddData(pdfFile.FileName, "FileName");
				resultData.AddData(pdfFile.FileVersion, "FileVersion");
				resultData.AddData(pdfFile.PageCount.ToString(), "PageCount");

				var documentInfo = resultData.CreateThread("documentInfo");

				// Eight standard Info keys; a missing one is returned as an empty string.
				foreach (var tag in new[] { "Title", "Author", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate" })
				{
					documentInfo.AddData(pdfFile.GetMetaText(tag), tag);
				}
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Returns every item of the document information dictionary, with the changes not yet saved.
		/// </summary>
		private static BelvoRo.Data.DataClass GetDocumentProperties(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var documentProperties = new BelvoRo.Data.DataClass();

				// Includes changes that are staged but not yet saved.
				foreach (var property in pdfFile.GetDocumentProperties())
				{
					documentProperties.AddData(property.Value, property.Key);
				}

				Result(resultData, "0", "");
				resultData.SetThread("documentProperties", documentProperties);
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Sets document properties (name → value); they are written on Close.
		/// </summary>
		private static BelvoRo.Data.DataClass SetDocumentProperties(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var documentProperties = paramData.Thread("documentProperties");
				if (documentProperties == null || documentProperties.DataCount == 0)
				{
					return Result(resultData, "3", "設定するプロパティを指定してください。パラメーター: documentProperties");
				}

				// Every value is checked before any is staged, so one child item rejects the whole
				// request.
				foreach (var name in documentProperties.Key)
				{
					if (documentProperties.DataType(name) != BelvoRo.Data.DataClass.eDataType.DATA)
					{
						return Result(resultData, "4", "プロパティの値は文字列で指定してください。プロパティ名: " + name);
					}
				}

				foreach (var name in documentProperties.Key)
				{
					// Staged only; written when the file is saved.
					pdfFile.SetDocumentProperty(name, documentProperties.DataValue(name));
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Removes the named document properties (the values of documentPropertyKeys); written on Close.
		/// </summary>
		private static BelvoRo.Data.DataClass RemoveDocumentProperties(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var documentPropertyKeys = paramData.Thread("documentPropertyKeys");
				if (documentPropertyKeys == null || documentPropertyKeys.DataCount == 0)
				{
					return Result(resultData, "3", "削除するプロパティ名を指定してください。パラメーター: documentPropertyKeys");
				}

				foreach (var k in documentPropertyKeys.Key)
				{
					// Property names are the item values, not their keys; empty values are
					// skipped.
					if (!string.IsNullOrEmpty(documentPropertyKeys.DataValue(k)))
					{
						// A null value stages deletion of that key.
						pdfFile.SetDocumentProperty(documentPropertyKeys.DataValue(k), null);
					}
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Places an image with its top-left corner at x, y (mm from the page's top-left corner).
		/// </summary>
		private static BelvoRo.Data.DataClass EmbedImage(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				// x and y are parsed with the current culture; negative values are accepted.
				if (!double.TryParse(Param(paramData, "x"), out var x))
				{
					return Result(resultData, "4", "X座標に使用できない値です。パラメーター: x " + Param(paramData, "x"));
				}

				if (!double.TryParse(Param(paramData, "y"), out var y))
				{
					return Result(resultData, "5", "Y座標に使用できない値です。パラメーター: y " + Param(paramData, "y"));
				}

				var imageFileName = Param(paramData, "imageFileName");
				if (string.IsNullOrEmpty(imageFileName))
				{
					return Result(resultData, "6", "画像ファイル名を指定してください。パラメーター: imageFileName");
				}

				if (!File.Exists(imageFileName))
				{
					return Result(resultData, "7", "指定された画像ファイルが存在しません。画像ファイル名: " + imageFileName);
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "8", "指定されたページは存在しません。ページ: " + page);
				}

				foreach (var pageNo in targetPages)
				{
					// The same image goes at the same position on each target page.
					pdfFile.EmbedImage(pageNo, x, y, imageFileName, ParamBool(paramData, "grayScale", false));
				}

				Result(resultData, "0", "");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Returns the image objects of each target page (Pages/page/n/X,Y,Width,Height in mm).
		/// </summary>
		private static BelvoRo.Data.DataClass GetImageObjectInfos(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "4", "指定されたページは存在しません。ページ: " + page);
				}

				var pagesData = new BelvoRo.Data.DataClass();

				foreach (var pageNo in targetPages)
				{
					var pageData = pagesData.CreateThread(pageNo.ToString());

					foreach (var element in pdfFile.GetImageObjectInfos(pageNo))
					{
						// Each object becomes an unnamed child with X, Y, Width and Height in mm.
						AddRect(pageData.CreateThread(""), element);
					}
				}

				Result(resultData, "0", "");
				resultData.SetThread("Pages", pagesData);
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}

		/// <summary>
		/// Removes the image objects whose top-left corner lies within tolerance (mm) of x, y.
		/// </summary>
		private static BelvoRo.Data.DataClass RemoveImageObject(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				var pdfFile = GetPdfFile(paramData, resultData);
				if (pdfFile == null)
				{
					return resultData;
				}

				var page = Param(paramData, "page");
				if (string.IsNullOrEmpty(page))
				{
					return Result(resultData, "3", "ページを指定してください。パラメーター: page");
				}

				if (!double.TryParse(Param(paramData, "x"), out var x))
				{
					return Result(resultData, "4", "X座標に使用できない値です。パラメーター: x " + Param(paramData, "x"));
				}

				if (!double.TryParse(Param(paramData, "y"), out var y))
				{
					return Result(resultData, "5", "Y座標に使用できない値です。パラメーター: y " + Param(paramData, "y"));
				}

				// A tolerance of 0 needs the object's reported position to equal x and y exactly.
				if (!double.TryParse(Param(paramData, "tolerance"), out var tolerance) || tolerance < 0)
				{
					return Result(resultData, "6", "許容差に使用できない値です。パラメーター: tolerance " + Param(paramData, "tolerance"));
				}

				var targetPages = GetTargetPages(pdfFile, page);
				if (targetPages.Count == 0)
				{
					return Result(resultData, "7", "指定されたページは存在しません。ページ: " + page);
				}

				// Removals are summed over all target pages; code 8 means none matched on any
				// page.
				var removedCount = targetPages.Sum(pageNo => pdfFile.RemoveImageObject(pageNo, x, y, tolerance));
				if (removedCount == 0)
				{
					return Result(resultData, "8", $"指定された位置に画像オブジェクトはありません。ページ: {page} X: {x} Y: {y}");
				}

				Result(resultData, "0", "");
				resultData.AddData(removedCount.ToString(), "RemovedCount");
			}
			catch (Exception ex)
			{
				return ErrorData(ex);
			}

			return resultData;
		}
	}
}
