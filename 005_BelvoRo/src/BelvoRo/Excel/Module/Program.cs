/*
 * Runs as a child process that serves spreadsheet commands. It reads messages from standard input,
 * each ended by a blank line, and writes one serialized result per handled command back to
 * standard output. Main decodes each message into a DataClass, dispatches on its "command" entry
 * to a static handler, and stops when an "End" command arrives or input runs out. Workbooks opened
 * by Open stay in the shared mExcelFiles map under a caller key until Close, CloseAll or process
 * exit. Read handlers call SwitchToNpoi; setters, row edits and FindFirstEmptyRow call
 * SwitchToOpenXml, and some of those still write through NPOI when an NpoiFile is present.
 * Progress and a cancel flag live in two small named shared-memory areas guarded by one named
 * mutex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NPOI.SS.UserModel;

namespace BelvoRo.Excel.Module
{
	/// <summary>
	/// Static host for every command handler. All state lives in static fields, and the Main loop
	/// calls one handler at a time, so no two commands run at once.
	/// </summary>
	class Program
	{

		/// <summary>
		/// Base name shared by the mutex and by both shared-memory areas. The id switch later
		/// extends only the shared-memory names, never the mutex name, so every instance contends
		/// for the same lock.
		/// </summary>
		private static readonly string ModuleName = "BelvoRo.Excel";
		private static readonly string MutexName = ModuleName;
		/// <summary>
		/// Center of the retry pause between failed mutex attempts. The next field spreads it by up
		/// to 10 ms either way; FluctuatingDelayForMutex has the exact range.
		/// </summary>
		private static readonly int WaitRetryMutexMillisecond = 17;
		private static readonly int WaitRetryMutexFluctuatingRangeMillisecond = 10;
		/// <summary>
		/// Default names of the cancel and progress areas. Main appends the id switch value, so an
		/// id of 3 gives "BelvoRo.Excel.Cancel.3" and "BelvoRo.Excel.Progress.3".
		/// </summary>
		private static readonly string SharedMemoryNameCancel = $"{ModuleName}.Cancel";
		private static readonly string SharedMemoryNameProgress = $"{ModuleName}.Progress";
		/// <summary>
		/// Size in bytes of each mapped area. Progress uses the first 8 bytes (two Int32 values at
		/// offsets 0 and 4), and the cancel flag uses the byte at offset 0.
		/// </summary>
		private static readonly int SharedMemoryBufferSize = 64;

		/// <summary>
		/// Command-line switch whose first value suffixes the shared-memory names. This lets
		/// several instances run side by side with separate progress and cancel areas.
		/// </summary>
		private static readonly string SWITCH_ID = "id";
		/// <summary>
		/// Set by the "debug" switch. When true, each decoded Base64 message is appended to a log
		/// file in the working directory before it is loaded.
		/// </summary>
		private static bool						debug						= false;
		/// <summary>
		/// Open workbooks keyed by the caller-chosen key from Open. Keys are compared exactly and
		/// case-sensitively by the default Dictionary comparer. Close and CloseAll remove entries,
		/// and Main's finally block disposes whatever is left.
		/// </summary>
		private static readonly Dictionary<string, ExcelFile> mExcelFiles			= new Dictionary<string, ExcelFile>();

		/// <summary>
		/// The mapped areas and their accessors stay open for the whole run and are disposed at the
		/// end of Main. Only the mutex-guarded helpers below read and write through the accessors.
		/// </summary>
		private static MemoryMappedFile mSharedMemoryProgress				= null;
		private static MemoryMappedFile mSharedMemoryCancel					= null;
		private static MemoryMappedViewAccessor	mAccessorProgress			= null;
		private static MemoryMappedViewAccessor	mAccessorCancel				= null;
		/// <summary>
		/// Names actually in use. They start as the defaults and may be suffixed once in Main
		/// before the areas are created.
		/// </summary>
		private static string mSharedMemoryNameCancel = SharedMemoryNameCancel;
		private static string mSharedMemoryNameProgress = SharedMemoryNameProgress;

		/// <summary>
		/// Source of jitter for mutex retries. Only the Main thread calls it, so one shared Random
		/// instance is used without locking.
		/// </summary>
		private static Random mRandom = new Random();

		/// <summary>
		/// Matches date or time tokens in a cell format: the Japanese year, month, day, hour,
		/// minute and second characters, or runs of y, m, d, h or s in any case. WriteCsvFile uses
		/// it to decide whether to pass a numeric cell to string.Format as a DateTime instead of a
		/// double. A format such as "0.00" has no such token and stays numeric.
		/// </summary>
		private static readonly Regex mReDateTimeJpFormat = new Regex("(?i:年|月|日|y{1,4}|m{1,4}|d{1,2}|時|分|秒|h{1,2}|s{1,2})");


		/// <summary>
		/// Processes messages until standard input ends or an End command arrives. Every message
		/// except End gets one reply, including messages with no command or an unknown one.
		/// </summary>
		static void Main(string[] args)
		{
			// Stays a no-op until the real writer is assigned below. A failure while parsing
			// arguments or mapping shared memory therefore reaches the outer catch but produces no
			// output.
			Action<BelvoRo.Data.DataClass> responseAction = e => { };

			try
			{
				// ParseArgs yields switch names mapped to lists of values. Only "debug" and "id"
				// are looked at here.
				var parameters		= Library.Standard.ParseArgs(args);
				debug				= parameters.ContainsKey("debug");

				// Only the first value given for id is used; further values are ignored.
				if (parameters.ContainsKey(SWITCH_ID) && 0 < parameters[SWITCH_ID].Count)
				{
					mSharedMemoryNameCancel		= $"{mSharedMemoryNameCancel}.{parameters[SWITCH_ID][0]}";
					mSharedMemoryNameProgress	= $"{mSharedMemoryNameProgress}.{parameters[SWITCH_ID][0]}";
				}

				// Both areas must exist and have accessors before InitializeCancel writes the flag
				// through mAccessorCancel.
				mSharedMemoryProgress	= CreateOrOpenSharedMemory(mSharedMemoryNameProgress,	SharedMemoryBufferSize);
				mSharedMemoryCancel		= CreateOrOpenSharedMemory(mSharedMemoryNameCancel,	SharedMemoryBufferSize);

				mAccessorProgress		= mSharedMemoryProgress.CreateViewAccessor();
				mAccessorCancel			= mSharedMemoryCancel.CreateViewAccessor();
				// Clears any cancel flag left from an earlier run under the same names, because
				// CreateOrOpen, or the temp-file backing elsewhere, may attach to an area that
				// already exists.
				InitializeCancel();


				var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
				// When stdin is redirected, each message body is Base64 text spread over one or
				// more lines. Typed input is taken as plain serialized text instead.
				var input			= Console.IsInputRedirected;
				// Likewise, replies are Base64 encoded only when stdout is redirected. Interactive
				// use sees plain serialized text.
				var stdoutBase64	= Console.IsOutputRedirected;


				// Serializes a result, optionally Base64 encodes it, and ends it with an empty
				// line. That is the same delimiter the reader loop uses for incoming messages.
				responseAction = resultData =>
				{
					var s = dataSaveLoad.GetSaveString(resultData);

					if (stdoutBase64)
					{
						// InsertLineBreaks splits the Base64 text into lines of 76 characters.
						// Base64 never produces an empty line, so the trailing blank line stays an
						// unambiguous end marker.
						s = Convert.ToBase64String(Encoding.UTF8.GetBytes(s), Base64FormattingOptions.InsertLineBreaks);
					}

					Console.Out.WriteLine(s);
					Console.Out.WriteLine(string.Empty);
				};


				// Set only by the End command. It suppresses the reply for that message and breaks
				// the read loop right after it.
				bool	moduleEnd	= false;
				// Collects the non-empty lines of the message currently being read. It is cleared
				// once the message has been decoded.
				var		argsList	= new List<string>();

				// Iterates the lines of stdin. An empty line closes a message; any other line is
				// buffered.
				foreach (var a in Library.IO.File.Iterate(Console.In))
				{
					if (string.IsNullOrEmpty(a))
					{
						// A fresh DataClass for each message, so no parameter carries over from
						// the previous message.
						var paramData	= new BelvoRo.Data.DataClass();

						try
						{
							if (input)
							{
								// Base64 lines are concatenated with no separator before decoding,
								// so line breaks inserted by the sender do not matter.
								var		b64Data			= string.Join("", argsList);
								byte[]	utf8Bytes		= Convert.FromBase64String(b64Data);
								string	dataString		= Encoding.UTF8.GetString(utf8Bytes);

								// Debug logging appends the decoded text, framed by a dashed line
								// and a blank line, to __debug__.excel.module.log in the current
								// directory.
								if (debug)
								{
									using (var sw = new StreamWriter("__debug__.excel.module.log", true))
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
								// Plain lines are rejoined with CRLF before the loader sees them.
								dataSaveLoad.LoadString(paramData, string.Join("\r\n", argsList));
							}
						}
						catch
						{

						}

						// A decode or load failure above is swallowed. The buffer is cleared
						// either way, and the outcome depends only on whether paramData then holds
						// a command entry.
						argsList.Clear();


						// A message without a command entry is answered with resultCode -1 and a
						// fixed message.
						if (paramData.Exists("command"))
						{
							var command		= paramData.DataValue("command");
							var resultData	= new BelvoRo.Data.DataClass();


							// Dispatches on the exact, case-sensitive command name. Each handler
							// builds and returns its own result DataClass and catches its own
							// exceptions.
							switch (command)
							{
								case "WriteCsvFile"				: resultData = WriteCsvFile(paramData);					break;
								case "GetBookInfos"				: resultData = GetBookInfos(paramData);					break;
								case "Open"						: resultData = Open(paramData);							break;
								case "Close"					: resultData = Close(paramData);						break;
								case "CloseAll"					: resultData = CloseAll(paramData);						break;
								case "GetSheetNames"			: resultData = GetSheetNames(paramData);				break;
								case "GetCellAlignments"		: resultData = GetCellAlignments(paramData);			break;
								case "GetCellFormulas"			: resultData = GetCellFormulas(paramData);				break;
								case "GetCellFormats"			: resultData = GetCellFormats(paramData);				break;
								case "GetCellTypes"				: resultData = GetCellTypes(paramData);					break;
								case "GetCellValues"			: resultData = GetCellValues(paramData);				break;
								case "SetActiveSheet"			: resultData = SetActiveSheet(paramData);				break;
								case "SetCellFormatName"		: resultData = SetCellFormatName(paramData);			break;
								case "SetCellFormat"			: resultData = SetCellFormat(paramData);				break;
								case "SetCellFormats"			: resultData = SetCellFormats(paramData);				break;
								case "SetCellAlignment"			: resultData = SetCellAlignment(paramData);				break;
								case "SetCellAlignments"		: resultData = SetCellAlignments(paramData);			break;
								case "SetCellFormula"			: resultData = SetCellFormula(paramData);				break;
								case "SetCellFormulas"			: resultData = SetCellFormulas(paramData);				break;
								case "SetCellValue"				: resultData = SetCellValue(paramData);					break;
								case "SetCellValues"			: resultData = SetCellValues(paramData);				break;
								case "FindFirstEmptyRow"		: resultData = FindFirstEmptyRow(paramData);			break;
								case "ReadCsvFile"				: resultData = ReadCsvFile(paramData);					break;
								case "InsertRows"				: resultData = InsertRows(paramData);					break;
								case "DeleteRows"				: resultData = DeleteRows(paramData);					break;
								// End sends no reply. Open workbooks and shared memory are
								// released by the finally block below.
								case "End"						: moduleEnd	= true;										break;
								// An unknown command gets resultCode -1, with the command name
								// appended to the message.
								default							:
									resultData.AddData("-1"					, "resultCode");
									resultData.AddData("対応していないコマンドです。 " + command	, "message");
									resultData.AddData(""					, "ex");
									break;
							}

							// The command name is added to every reply, and MoveData("command", 1)
							// then relocates that entry within the result before it is written.
							if (!moduleEnd)
							{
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

					// Checked after the reply step, so the End message is fully handled before the
					// loop exits.
					if (moduleEnd)
					{
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Failures outside the per-message handlers, such as an error reading stdin, end
				// the loop. One -1 reply with the exception text is attempted, and any error while
				// sending it is ignored.
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var resultData		= new BelvoRo.Data.DataClass();

					resultData.AddData("-1"			, "resultCode"	);
					resultData.AddData(ex.Message	, "message"		);
					resultData.AddData(ex.ToString(), "ex"			);

					responseAction(resultData);
				}
				catch
				{

				}
			}
			finally
			{
				// Each workbook still open is disposed with AutoSave turned off first. Errors are
				// ignored so that one failing file does not stop cleanup of the others or of the
				// shared memory.
				foreach (var e in mExcelFiles.Values)
				{
					try
					{
						e.AutoSave = false;
						e.Dispose();
					}
					catch
					{

					}
				}

				// Accessors are disposed before their mapped files. The null-conditional calls
				// cover a failure that happened before they were created.
				try { mAccessorCancel?.Dispose(); } catch { }
				try { mAccessorProgress?.Dispose(); } catch { }
				try { mSharedMemoryCancel?.Dispose(); } catch { }
				try { mSharedMemoryProgress?.Dispose(); } catch { }
			}
		}


		/// <summary>
		/// 名前付きの共有メモリを作成または開きます。Windows 以外 (Mono) では名前付きの共有メモリは
		/// 他のプロセスから見えないため、一時フォルダーの同名のファイルで裏付けます。
		/// </summary>
		private static MemoryMappedFile CreateOrOpenSharedMemory(string name, int size)
		{
			// CreateOrOpen attaches to an existing area of the same name, so processes using the
			// same name share these bytes.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) return MemoryMappedFile.CreateOrOpen(name, size);
			// The backing file is opened or created at the requested size. Nothing here deletes
			// it, so it stays in the temp folder after the process exits.
			return MemoryMappedFile.CreateFromFile(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, null, size);
		}

		/// <summary>
		/// キャンセルされていれば OperationCanceledException を投げます。
		/// </summary>
		private static void ThrowIfCanceled()
		{
			// Goes through the mutex-guarded IsCanceled, so each call may wait and retry until the
			// lock is free.
			if (IsCanceled) throw new OperationCanceledException("キャンセルされました。");
		}

		/// <summary>
		/// Sleeps for a random 7 to 26 ms, because Random.Next excludes its upper bound of 27.
		/// Retries against the same mutex are spread out in time instead of repeating in lockstep.
		/// </summary>
		private static void FluctuatingDelayForMutex()
		{
			Task.Delay(mRandom.Next(WaitRetryMutexMillisecond - WaitRetryMutexFluctuatingRangeMillisecond, WaitRetryMutexMillisecond + WaitRetryMutexFluctuatingRangeMillisecond)).Wait();
		}

		/// <summary>
		/// Spins until the named mutex can be taken without blocking, then writes false at offset 0
		/// of the cancel area. Between attempts it sleeps through FluctuatingDelayForMutex.
		/// </summary>
		private static void InitializeCancel()
		{
			while (true)
			{
				// A new mutex object is created for each attempt, and the using block disposes it
				// after the attempt whether or not it was acquired.
				using (var mutex = new Library.Tasks.Mutex(MutexName))
				{
					if (mutex.WaitOneNonBlocking())
					{
						mAccessorCancel.Write(0, false);
						break;
					}
				}

				FluctuatingDelayForMutex();
			}
		}

		/// <summary>
		/// Uses the same acquire-and-retry loop as InitializeCancel. ReadBoolean treats any nonzero
		/// byte at offset 0 as true, so any nonzero value another party writes there means cancel.
		/// </summary>
		private static bool IsCanceled
		{
			get
			{
				while (true)
				{
					using (var mutex = new Library.Tasks.Mutex(MutexName))
					{
						if (mutex.WaitOneNonBlocking())
						{
							return mAccessorCancel.ReadBoolean(0);
						}
					}

					FluctuatingDelayForMutex();
				}
			}
		}

		/// <summary>
		/// Writes count as an Int32 at offset 0 and max at offset 4. Both writes happen while the
		/// lock is held, so a reader that takes the same mutex sees them as one update.
		/// </summary>
		private static void WriteProgress(int count, int max)
		{
			while (true)
			{
				using (var mutex = new Library.Tasks.Mutex(MutexName))
				{
					if (mutex.WaitOneNonBlocking())
					{
						mAccessorProgress.Write(0, count);
						mAccessorProgress.Write(4, max);
						break;
					}
				}

				FluctuatingDelayForMutex();
			}
		}


		/// <summary>
		/// Pairs a set of cell ranges with a .NET format string. WriteCsvFile and GetCellValues
		/// scan a list of these in order and use the first whose ranges contain the cell.
		/// </summary>
		private class CellFormatInfo
		{
			public CellRangeRowDirectionInfoList CellRangeInfos { get; set; }
			public string Format { get; set; }
		}

		/// <summary>
		/// Exports one or more sheets of a workbook file on disk, not one from mExcelFiles, to CSV.
		/// Each sheet is written to its own temp file first. The temp files are copied to their
		/// final names only after all sheets have been read, and they are deleted in every case.
		/// </summary>
		private static BelvoRo.Data.DataClass WriteCsvFile(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				// Result codes 1 to 3 reject a required name that is missing or that was given as
				// a nested thread instead of a plain value.
				if (!paramData.Exists("inputExcelFileName") || paramData.DataType("inputExcelFileName") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("入力Excelファイル名を指定してください。パラメーター: inputExcelFileName", "message");
					return resultData;
				}
				var inputExcelFileName = paramData.DataValue("inputExcelFileName");

				if (!paramData.Exists("targetSheetName") || paramData.DataType("targetSheetName") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("出力対象シート名を指定してください。パラメーター: targetSheetName", "message");
					return resultData;
				}
				var targetSheetName = paramData.DataValue("targetSheetName");

				if (!paramData.Exists("outputCsvFileName") || paramData.DataType("outputCsvFileName") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData("出力csvファイル名を指定してください。パラメーター: outputCsvFileName", "message");
					return resultData;
				}
				var outputCsvFileName = paramData.DataValue("outputCsvFileName");

				var cellFormatInfoList = new List<CellFormatInfo>();

				// cellFormats is a thread of threads. Each child supplies a range under "セル" and a
				// format under "フォーマット"; an absent entry is read as an empty string.
				if (paramData.Exists("cellFormats") && paramData.DataType("cellFormats") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					BelvoRo.Data.DataClass cellFormats = paramData.Thread("cellFormats");

					foreach (var k in cellFormats.Key)
					{
						var cellFormat		= cellFormats.Thread(k);
						var cellRangeInfos	= cellFormat.Exists("セル") ? cellFormat.DataValue("セル") : string.Empty;
						var format			= cellFormat.Exists("フォーマット") ? cellFormat.DataValue("フォーマット") : string.Empty;

						try
						{
							// A range string that CellRangeRowDirectionInfoList cannot parse fails
							// the whole command with code 4 and the parser's message.
							cellFormatInfoList.Add(new CellFormatInfo() { CellRangeInfos = new CellRangeRowDirectionInfoList(cellRangeInfos), Format = format });
						}
						catch (Exception ce)
						{
							resultData.AddData("4", "resultCode");
							resultData.AddData("フォーマットリストの解析に失敗しました。 " + ce.Message, "message");
							return resultData;
						}
					}
				}

				// Defaults to the whole sheet. A missing or blank cellRangeInfos keeps this
				// default.
				var cellRangeInfoList = new CellRangeRowDirectionInfoList("[ALL]");

				if (paramData.Exists("cellRangeInfos") && paramData.DataType("cellRangeInfos") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					var cellRangeInfos = paramData.DataValue("cellRangeInfos");

					if (!string.IsNullOrWhiteSpace(cellRangeInfos))
					{
						try
						{
							cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfos);
						}
						catch (Exception ce)
						{
							resultData.AddData("5", "resultCode");
							resultData.AddData("セル範囲情報の解析に失敗しました。 " + ce.Message, "message");
							return resultData;
						}
					}
				}

				bool csvFileAppendMode					= false;
				// SeqNo is the default, used when whenCsvFileExists is absent or blank. A given
				// value is matched case-insensitively against seqno, overwrite and append.
				Library.IO.File.BehaviorWhenFileExists	csvFileBehaviorWhenFileExists	= Library.IO.File.BehaviorWhenFileExists.SeqNo;

				if (paramData.Exists("whenCsvFileExists") && paramData.DataType("whenCsvFileExists") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					var whenCsvFileExists = paramData.DataValue("whenCsvFileExists");

					if (!string.IsNullOrWhiteSpace(whenCsvFileExists))
					{
						switch (whenCsvFileExists.ToLower())
						{
							case "seqno"		: csvFileBehaviorWhenFileExists = Library.IO.File.BehaviorWhenFileExists.SeqNo;		break;
							case "overwrite"	: csvFileBehaviorWhenFileExists = Library.IO.File.BehaviorWhenFileExists.Overwrite;	break;
							// Append keeps the existing CSV: it is copied into the temp file, the
							// sheet is written after it in append mode, and the original is then
							// overwritten with the combined file.
							case "append"		: csvFileAppendMode = true; csvFileBehaviorWhenFileExists = Library.IO.File.BehaviorWhenFileExists.Overwrite;	break;
							default				:
								resultData.AddData("6", "resultCode");
								resultData.AddData("出力csvファイルが存在した時の振る舞いに使用できない値です。 " + whenCsvFileExists, "message");
								return resultData;
						}
					}
				}

				// Stays null when no encoding is named. An unknown name is rejected with code 7.
				Encoding csvFileEncoding = null;

				if (paramData.Exists("outputCsvFileEncoding") && paramData.DataType("outputCsvFileEncoding") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					var outputCsvFileEncoding = paramData.DataValue("outputCsvFileEncoding");

					if (!string.IsNullOrWhiteSpace(outputCsvFileEncoding))
					{
						try
						{
							csvFileEncoding = BelvoRo.Text.Encoding.GetEncoding(outputCsvFileEncoding);
						}
						catch
						{
							resultData.AddData("7", "resultCode");
							resultData.AddData("出力csvファイルエンコーディングに使用できない値です。 " + outputCsvFileEncoding, "message");
							return resultData;
						}
					}
				}

				if (csvFileEncoding == null)
				{
					// The default is UTF-8 with a byte order mark.
					csvFileEncoding = new UTF8Encoding(true);
				}

				// The extension check is case-insensitive and accepts .xlsm as well as the two
				// extensions named in the message.
				if (!new Dictionary<string, bool> { { ".xlsx", true }, { ".xlsm", true }, { ".xls", true } }.ContainsKey(Path.GetExtension(inputExcelFileName).ToLower()))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("対応しているExcelファイルの拡張子は .xlsx .xls です。入力Excelファイル名: " + inputExcelFileName, "message");
					return resultData;
				}

				// The input must exist (code 9) and must not be zero bytes long (code 10) before
				// NPOI is asked to open it.
				if (!File.Exists(inputExcelFileName))
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("指定された入力Excelファイルが存在しません。入力Excelファイル名: " + inputExcelFileName, "message");
					return resultData;
				}

				if (new FileInfo(inputExcelFileName).Length == 0)
				{
					resultData.AddData("10", "resultCode");
					resultData.AddData("Excelファイルが0バイトです。入力Excelファイル名: " + inputExcelFileName, "message");
					return resultData;
				}

				// The output folder is created on demand. A name with no folder part writes to the
				// working directory.
				var outputCsvFileDir = Path.GetDirectoryName(outputCsvFileName);

				if (!string.IsNullOrEmpty(outputCsvFileDir) && !Directory.Exists(outputCsvFileDir))
				{
					try
					{
						Directory.CreateDirectory(outputCsvFileDir);
					}
					catch
					{
						resultData.AddData("11", "resultCode");
						resultData.AddData("出力csvファイルのフォルダー作成に失敗しました。入出力csvファイル名: " + outputCsvFileName, "message");
						return resultData;
					}
				}


				// Parallel lists indexed by target sheet position: temp file i and final name i
				// belong to sheet i. The finally block below deletes every temp file recorded,
				// including those from a failed run.
				var outputCsvTempFileNameInfos	= new List<string>();
				var outputCsvFileNameInfos		= new List<string>();

				try
				{
					NpoiFile	npoiFile		= null;

					try
					{
						// NpoiFile opens the workbook file directly. A failure becomes code 12
						// with the exception message.
						npoiFile = new NpoiFile(inputExcelFileName);
					}
					catch (Exception e)
					{
						resultData.AddData("12", "resultCode");
						resultData.AddData("Excelファイルのオープンに失敗しました。入力Excelファイル名: " + inputExcelFileName + "\n" + e.Message, "message");
						return resultData;
					}

					var targetSheetIndexList	= new List<int>();
					var targetSheetNameList		= new List<string>();
					// Read by the two catch-when filters below. A cleanup failure is swallowed
					// only while this is false, that is, while an earlier error is already
					// propagating.
					var updatedBook				= false;

					try
					{
						// A ja-JP DataFormatter shapes the default text of cells that have no
						// matching custom format.
						var formatter = new NPOI.SS.UserModel.DataFormatter(new CultureInfo("ja-JP", false));

						// Expands the sheet selector into matching indexes and names. The fourth
						// argument, which other commands use to collect names that match no sheet,
						// is null here.
						npoiFile.ParseTargetSheets(targetSheetName, targetSheetIndexList, targetSheetNameList, null);

						if (targetSheetIndexList.Count == 0)
						{
							resultData.AddData("13", "resultCode");
							resultData.AddData("指定されたシートは存在しません。シート名: " + targetSheetName, "message");
							return resultData;
						}

						var outputCsvFileBaseDir	= Path.GetDirectoryName(outputCsvFileName);
						var outputCsvFileTitle		= Path.GetFileNameWithoutExtension(outputCsvFileName);
						var outputCsvFileExtension	= Path.GetExtension(outputCsvFileName);

						// When the output name has no folder part, names are built under "." and
						// that prefix is cut again below, so the final names stay relative as
						// given.
						bool useCurrentDir = false;

						if (string.IsNullOrEmpty(outputCsvFileBaseDir))
						{
							outputCsvFileBaseDir	= ".";
							useCurrentDir			= true;
						}

						// Final names: a single target keeps the given name. With several targets,
						// each name gets a four-digit 1-based number and the sheet name; for
						// out\data.csv and sheets A and B this gives out\data_0001-A.csv and
						// out\data_0002-B.csv.
						foreach (var i in Library.Standard.Range(targetSheetIndexList.Count))
						{
							var sheetName	= targetSheetNameList[i];
							var csvFileName = Library.IO.Path.Combine(outputCsvFileBaseDir, (1 < targetSheetIndexList.Count) ? $"{outputCsvFileTitle}_{(i + 1):0000}-{sheetName}{outputCsvFileExtension}" : outputCsvFileTitle + outputCsvFileExtension);

							if (useCurrentDir)
							{
								csvFileName				= csvFileName.Substring(2);//先頭の .\ を除去する。
							}

							outputCsvFileNameInfos.Add(csvFileName);
						}


						foreach (var a in Library.Standard.Range(targetSheetIndexList.Count))
						{
							// GetTempFileName creates an empty file. Recording it immediately lets
							// the finally block delete it even if this sheet fails.
							var outputCsvTempFile = Path.GetTempFileName();
							outputCsvTempFileNameInfos.Add(outputCsvTempFile);


							var targetSheetIndex	= targetSheetIndexList[a];
							var csvFileName			= outputCsvFileNameInfos[a];

							// Only in append mode, and only when the target already exists, is its
							// current content copied into the temp file. A copy failure clears the
							// result and returns code 14.
							if (csvFileAppendMode && File.Exists(csvFileName))
							{
								try
								{
									Library.IO.File.Copy(csvFileName, outputCsvTempFile, Library.IO.File.BehaviorWhenFileExists.Overwrite, Library.IO.File.DestinationType.File, null);
								}
								catch
								{
									resultData.Clear();
									resultData.AddData("14"												, "resultCode");
									resultData.AddData("出力csvファイルのコピーに失敗しました。"	+
													   "出力csvファイルが使用中、ファイルの書き込み権が無い、などが考えられます。"	+
													   "出力csvファイル名: " + csvFileName										, "message");
									return resultData;
								}
							}

							// Reading works on a clone of the sheet. The finally block removes the
							// clone by its own name, so the loaded workbook ends with its original
							// sheets.
							ISheet         sheet			= npoiFile.Workbook.CloneSheet(targetSheetIndex);
							// Reset for each sheet. It becomes true only after this sheet's CSV
							// has been written and the writer closed without error.
							updatedBook						= false;

							try
							{
								// SvWriter writes the temp file in the chosen encoding. In append
								// mode it adds after the copied content instead of truncating.
								using (var csvWriter = new Library.IO.SvWriter(outputCsvTempFile, csvFileAppendMode, csvFileEncoding))
								{
									// Counts lines written to this CSV across all range groups. It
									// controls the skipping of leading empty rows below.
									int nonEmptyRowCount = 0;

									foreach (var cellRangeInfos in cellRangeInfoList)
									{
										var isWholeSheet	= false;

										// A group counts as the whole sheet only when it holds
										// exactly one range and that range is the ALL form.
										if (cellRangeInfos.Count() == 1 && (cellRangeInfos.ElementAt(0)).IsAll)
										{
											isWholeSheet = true;
										}

										// Each yielded sequence becomes one CSV line. The cancel
										// flag is polled once per line; a cancel throws to the
										// outer catch, which reports -1 while the finally blocks
										// still remove the clone and the temp files.
										foreach (var cellRangeInfoSeq in cellRangeInfos.ActualCellInfos(sheet))
										{
											ThrowIfCanceled();
											var nonEmptyCellCount	 = 0;
											var csvLineStringList	 = new List<string>();

											foreach (var cellInfo in cellRangeInfoSeq)
											{
												// In the whole-sheet case, leading lines are dropped
												// until one whose sheet row object exists. Example:
												// if rows 1 and 2 have no row object and row 3 has
												// one, the CSV starts with row 3. After that,
												// missing rows are written as empty lines.
												if (isWholeSheet && nonEmptyRowCount == 0)
												{
													var row = sheet.GetRow(cellInfo.RowIndex);

													if (row != null)
													{
														nonEmptyCellCount++;
													}
												}


												// GetCellForGetValue may return null for an absent
												// cell. That position then becomes an empty field.
												var cell				 = npoiFile.GetCellForGetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
												var convertedStringValue = string.Empty;

												if (cell != null)
												{
													CellFormatInfo format = null;

													// The first matching entry wins, in the order the
													// entries appear in cellFormats.
													foreach (var cfi in cellFormatInfoList)
													{
														if (cfi.CellRangeInfos.IsMatch(cellInfo.RowIndex, cellInfo.ColumnIndex))
														{
															format = cfi;
															break;
														}
													}

													if (format != null)
													{
														// The user format is wrapped as a composite format
														// item, so "0.00" becomes "{0:0.00}".
														var formatString		 = "{0:" + format.Format + "}";
														var formevalResult		 = (object)string.Empty;

														// For formula cells the cached result type decides
														// which value is read. Error and blank results leave
														// an empty string, which formats to an empty field.
														switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
														{
															case CellType.String	: formevalResult = cell.StringCellValue;		break;
															case CellType.Numeric	:
																// If the format holds a date or time token, the
																// serial number is converted with
																// DateTime.FromOADate; otherwise the raw double is
																// formatted. Example: 3.14159 with "0.00" gives
																// "3.14" under a culture that uses a period as the
																// decimal separator.
																if (mReDateTimeJpFormat.IsMatch(format.Format))
																{
																	formevalResult = DateTime.FromOADate(cell.NumericCellValue);
																}
																else
																{
																	formevalResult = cell.NumericCellValue;		
																}
																break;
															case CellType.Boolean	: formevalResult = cell.BooleanCellValue;		break;
														}

														convertedStringValue = string.Format(formatString, formevalResult);
													}
													else
													{
														// Without a custom format, the library conversion
														// decides the text, and a null result becomes an
														// empty field.
														convertedStringValue = (npoiFile.GetValueByPerformingVariousOperations(cell, formatter) ?? string.Empty).ToString();
													}
												}


												csvLineStringList.Add(convertedStringValue);
											}

											// Outside the whole-sheet case every line is written.
											// Inside it, once the first line has been written
											// every later line is written too, even if empty.
											if (!isWholeSheet || 0 < nonEmptyRowCount || 0 < nonEmptyCellCount)
											{
												csvWriter.WriteLine(csvLineStringList.ToArray());

												nonEmptyRowCount++;
											}
										}
									}
								}

								updatedBook = true;
							}
							finally
							{
								try
								{
									// A removal failure is rethrown after a successful write and
									// swallowed after an earlier failure, so the first error is
									// the one reported.
									npoiFile.RemoveSheet(sheet.SheetName);
								}
								catch when (!updatedBook)
								{

								}
							}
						}
					}
					finally
					{
						try
						{
							// Uses the same filter as the removal above. updatedBook here reflects
							// only the last sheet handled.
							npoiFile?.Close();
						}
						catch when (!updatedBook)
						{

						}
					}


					// Success is recorded before the copies. Any copy failure below clears it and
					// replaces it with code 15.
					resultData.AddData("0", "resultCode");
					resultData.AddData("", "message");
					// Entries are numbered from 1 in target order. Each reports the sheet name and
					// the file name actually written, which can differ from the requested one
					// under SeqNo.
					var actualOutputCsvFileInfos = resultData.CreateThread("actualOutputCsvFileInfos");

					foreach (var i in Library.Standard.Range(targetSheetIndexList.Count))
					{
						var sheetName	= targetSheetNameList[i];
						var tempFile	= outputCsvTempFileNameInfos[i];
						var csvFileName = outputCsvFileNameInfos[i];

						try
						{
							// Copy applies the chosen exists behavior and is given the "_{0:D4}"
							// pattern, which formats a number as an underscore and four digits,
							// such as _0001. The path it finally used comes back in
							// DestinationFileName.
							var r = Library.IO.File.Copy(tempFile, csvFileName, csvFileBehaviorWhenFileExists, Library.IO.File.DestinationType.File, "_{0:D4}");

							var actualOutputCsvFileInfo = actualOutputCsvFileInfos.CreateThread($"{(i + 1)}");
							actualOutputCsvFileInfo.AddData(sheetName					, "sheetName");
							actualOutputCsvFileInfo.AddData(r.DestinationFileName		, "csvFileName");
						}
						catch
						{
							// A failed copy discards the list built so far and returns code 15.
							// The temp files are still deleted by the finally block.
							resultData.Clear();
							resultData.AddData("15"													, "resultCode");
							resultData.AddData("出力csvファイルの書き込みに失敗しました。"	+
											   "出力csvファイルが使用中、ファイルの書き込み権が無い、などが考えられます。"	+
											   "出力csvファイル名: " + csvFileName										, "message");
							return resultData;
						}
					}
				}
				finally
				{
					foreach (var tempFile in outputCsvTempFileNameInfos)
					{
						try
						{
							// Deletion errors are ignored so that one locked temp file does not
							// replace the result already built.
							Library.IO.File.Delete(tempFile);
						}
						catch
						{

						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any other exception, including a cancel, becomes code -1 with the message and
				// the full exception text. If building that reply fails too, control falls to the
				// final return.
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Lists every open workbook as one entry per key, sorted by key with the default string
		/// comparer. Each entry holds the workbook's file name. With nothing open, the thread is
		/// empty and the code is still 0.
		/// </summary>
		private static BelvoRo.Data.DataClass GetBookInfos(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");

				var bookInfos = resultData.CreateThread("bookInfos");

				foreach (var pair in mExcelFiles.OrderBy(a => a.Key))
				{
					bookInfos.AddData(pair.Value.FileName, pair.Key);
				}
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Open needs an existing file, Create needs an absent one, and OpenOrCreate (the default)
		/// accepts either.
		/// </summary>
		private enum OpenMode
		{
			Create			,
			Open			,
			OpenOrCreate	,
		}

		/// <summary>
		/// Registers a workbook under a caller key. It checks the path against files already open,
		/// writes an empty workbook to disk when needed, and then wraps the file in an ExcelFile
		/// switched to its NPOI view.
		/// </summary>
		private static BelvoRo.Data.DataClass Open(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("excelFileName"))
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("Excelファイル名を指定してください。パラメーター: excelFileName", "message");
					return resultData;
				}
				string excelFileName = paramData.DataValue("excelFileName");

				OpenMode openMode = OpenMode.OpenOrCreate;

				if (paramData.Exists("openMode"))
				{
					// Mode values are matched case-insensitively. Any other value is code 2.
					switch (paramData.DataValue("openMode").ToLower())
					{
						case "open"			: openMode = OpenMode.Open;				break;
						case "create"		: openMode = OpenMode.Create;			break;
						case "openorcreate"	: openMode = OpenMode.OpenOrCreate;		break;
						default:
							resultData.AddData("2", "resultCode");
							resultData.AddData("オープンモードを指定してください。パラメーター: openMode", "message");
							return resultData;
					}
				}

				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				// A file may be open only once. The lowercased path is compared with every open
				// file under any key, so reopening the same file even under a new key gives code
				// 4. The comparison uses the strings as given.
				foreach (var e in mExcelFiles.Values)
				{
					if (e.FileName.ToLower() == excelFileName.ToLower())
					{
						resultData.AddData("4", "resultCode");
						resultData.AddData("指定されたキーのExcelファイルは既にオープンされています。キー: " + key + " Excelファイル名: " + excelFileName, "message");
						return resultData;
					}
				}

				// The extension check is case-insensitive and accepts .xlsx, .xlsm and .xls.
				if (!new Dictionary<string, bool> { { ".xlsx", true }, { ".xlsm", true }, { ".xls", true } }.ContainsKey(Path.GetExtension(excelFileName).ToLower()))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("対応しているExcelファイルの拡張子は .xlsx .xls です。Excelファイル名: " + excelFileName, "message");
					return resultData;
				}

				if (openMode == OpenMode.Open)
				{
					if (!File.Exists(excelFileName))
					{
						resultData.AddData("6", "resultCode");
						resultData.AddData("指定されたExcelファイルが存在しません。Excelファイル名: " + excelFileName, "message");
						return resultData;
					}
				}
				else if (openMode == OpenMode.Create)
				{
					if (File.Exists(excelFileName))
					{
						resultData.AddData("8", "resultCode");
						resultData.AddData("指定されたExcelファイルが存在します。Excelファイル名: " + excelFileName, "message");
						return resultData;
					}
				}

				// Only the creating modes make missing folders. Open mode has already required the
				// file to exist.
				if (openMode == OpenMode.Create || openMode == OpenMode.OpenOrCreate)
				{
					var excelFileDir = Path.GetDirectoryName(excelFileName);

					if (!string.IsNullOrEmpty(excelFileDir) && !Directory.Exists(excelFileDir))
					{
						try
						{
							Directory.CreateDirectory(excelFileDir);
						}
						catch
						{
							resultData.AddData("9", "resultCode");
							resultData.AddData("Excelファイルのフォルダー作成に失敗しました。Excelファイル名: " + excelFileDir, "message");
							return resultData;
						}
					}
				}

				// Reusing a key that is bound to another file disposes that workbook first, as it
				// stands. It is removed from the map only if Dispose succeeds; otherwise code 10
				// ends the command.
				if (mExcelFiles.ContainsKey(key))
				{
					try
					{
						mExcelFiles[key].Dispose();
						mExcelFiles.Remove(key);
					}
					catch (Exception ce)
					{
						resultData.AddData("10", "resultCode");
						resultData.AddData("指定されたキーのExcelファイルのクローズに失敗しました。キー: " + key + "\n" + ce.Message, "message");
						return resultData;
					}
				}

				IWorkbook workbook = null;

				try
				{
					// A zero-byte file is treated as absent and overwritten with a fresh empty
					// workbook. This applies in Open mode too, whose existence check has already
					// passed.
					var excelFileExists = File.Exists(excelFileName);

					if (excelFileExists && new FileInfo(excelFileName).Length == 0)
					{
						excelFileExists = false;
					}

					if (!excelFileExists)
					{
						// .xlsx and .xlsm get an XSSF workbook (.xlsm of the macro-enabled type);
						// .xls gets an HSSF (binary) workbook.
						if (Path.GetExtension(excelFileName).ToLower() == ".xlsx")
						{
							workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
						}
						else if (Path.GetExtension(excelFileName).ToLower() == ".xlsm")
						{
							workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(NPOI.XSSF.UserModel.XSSFWorkbookType.XLSM);
						}
						else
						{
							workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
						}

						try
						{
							// FileMode.Create truncates any zero-byte file. The workbook object is
							// closed right after writing, and ExcelFile below opens the file from
							// disk.
							using (var fs = new FileStream(excelFileName, FileMode.Create, FileAccess.Write))
							{
								workbook.Write(fs);
							}
						}
						finally
						{
							workbook.Close();
						}
					}
				}
				catch (Exception e)
				{
					// On failure Close is tried again, ignoring any further error, before code 11
					// is returned with the file name.
					try
					{
						workbook?.Close();
					}
					catch
					{

					}

					resultData.AddData("11", "resultCode");
					resultData.AddData("Excelファイルのオープンに失敗しました。Excelファイル名: " + excelFileName + "\n" + e.Message, "message");
					return resultData;
				}

				try
				{
					// The map entry is set before SwitchToNpoi so that the catch can find it. On
					// failure AutoSave is turned off, the ExcelFile is disposed and the key is
					// dropped before code 12 is returned.
					mExcelFiles[key] = new ExcelFile(excelFileName);
					mExcelFiles[key].SwitchToNpoi();
				}
				catch (Exception ex)
				{
					try
					{
						if (mExcelFiles.ContainsKey(key))
						{
							mExcelFiles[key].AutoSave = false;
							mExcelFiles[key].Dispose();
							mExcelFiles.Remove(key);
						}
					}
					catch
					{

					}

					resultData.AddData("12", "resultCode");
					resultData.AddData(ex.Message, "message");
					return resultData;
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Disposes one workbook and removes its key. autoSave defaults to true; only "false" or
		/// "0", in any case, turn it off before Dispose.
		/// </summary>
		private static BelvoRo.Data.DataClass Close(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				bool autoSave = true;

				string sAutoSave = paramData.Exists("autoSave") ? paramData.DataValue("autoSave") : string.Empty;

				if (!string.IsNullOrWhiteSpace(sAutoSave))
				{
					string asLower = sAutoSave.ToLower();

					if (asLower == "false" || asLower == "0")
					{
						autoSave = false;
					}
				}


				// If Dispose throws, the entry stays in the map and code 3 carries the message. An
				// unknown key is code 2.
				if (mExcelFiles.ContainsKey(key))
				{
					try
					{
						mExcelFiles[key].AutoSave = autoSave;
						mExcelFiles[key].Dispose();
						mExcelFiles.Remove(key);
					}
					catch (Exception ce)
					{
						resultData.AddData("3", "resultCode");
						resultData.AddData("指定されたキーのExcelファイルのクローズに失敗しました。キー: " + key + "\n" + ce.Message, "message");
						return resultData;
					}
				}
				else
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Disposes every open workbook with one autoSave setting. Besides "false" and "0", this
		/// command also accepts "off".
		/// </summary>
		private static BelvoRo.Data.DataClass CloseAll(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				bool autoSave = true;

				string sAutoSave = paramData.Exists("autoSave") ? paramData.DataValue("autoSave") : string.Empty;

				if (!string.IsNullOrWhiteSpace(sAutoSave))
				{
					string asLower = sAutoSave.ToLower();

					if (asLower == "0" || asLower == "false" || asLower == "off")
					{
						autoSave = false;
					}
				}


				var noCloseKeyList = new List<string>();


				// Keys are copied with ToArray because entries are removed inside the loop. A
				// workbook whose Dispose throws stays in the map and its key is listed in a code 1
				// reply, while the others are still closed.
				foreach (var k in mExcelFiles.Keys.ToArray())
				{
					try
					{
						mExcelFiles[k].AutoSave = autoSave;
						mExcelFiles[k].Dispose();
						mExcelFiles.Remove(k);
					}
					catch
					{
						noCloseKeyList.Add(k);
					}
				}

				if (noCloseKeyList.Count > 0)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("Excelファイルのクローズに失敗しました。キー: " + string.Join(", ", noCloseKeyList), "message");
					return resultData;
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Returns every sheet name of an open workbook, in the order ParseTargetSheets yields for
		/// the [AllSheets] selector, as entries with empty names.
		/// </summary>
		private static BelvoRo.Data.DataClass GetSheetNames(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				// An unknown key is code 2. Keys must match exactly, including case.
				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				// Reads go through the NPOI view. A failed switch is code 3 with the exception
				// message.
				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets("[AllSheets]", targetSheetIndexList, targetSheetNameList, null);

				var sheetNameParam = new BelvoRo.Data.DataClass();

				foreach (string sheetName in targetSheetNameList)
				{
					sheetNameParam.AddData(sheetName, "");
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("sheetNames", sheetNameParam);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Describes the horizontal and vertical alignment of each requested cell as text. Results
		/// are grouped per yielded cell sequence and, when several sheets are involved, per sheet
		/// name.
		/// </summary>
		private static BelvoRo.Data.DataClass GetCellAlignments(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				// sheetName is read without a type check. A selector that matches no sheet is code
				// 5.
				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("指定されたシートは存在しません。シート名: " + sheetName, "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// leftJustified is parsed with bool.TryParse, so only true or false (any case)
				// count. Any other value leaves it false.
				var leftJustified = false;

				if (paramData.Exists("leftJustified") && paramData.DataType("leftJustified") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					bool.TryParse(paramData.DataValue("leftJustified"), out leftJustified);
				}

				// Results get one child thread per sheet, named after the sheet, when more than
				// one sheet matched or the [AllSheets] selector was used. Otherwise the groups sit
				// directly in cellAlignments.
				var addParamIndex = targetSheetIndexList.Count > 1 || sheetName == "[AllSheets]";

				var cellAlignments	= new BelvoRo.Data.DataClass();
				var formatter		= new NPOI.SS.UserModel.DataFormatter();


				foreach (var (nameIndex, sheetIndex) in Library.Standard.Enumerate(targetSheetIndexList, 0))
				{
					var cellAlignmentsThread = addParamIndex ? cellAlignments.CreateThread(targetSheetNameList[nameIndex]) : cellAlignments;

					// Cells are read from a clone that the finally block removes, as in
					// WriteCsvFile. A removal error is swallowed only after an earlier failure.
					ISheet sheet		 = npoiFile.Workbook.CloneSheet(sheetIndex);
					var    updatedBook	 = false;

					try
					{
						foreach (var cellRangeInfos in cellRangeInfoList)
						{
							foreach (var cellInfoSeq in cellRangeInfos.ActualCellInfos(sheet))
							{
								// One unnamed child per yielded sequence, holding one entry per
								// cell in order.
								var cellAlignmentsCellNoThread = cellAlignmentsThread.CreateThread("");
								var eachCellInfoCount = cellInfoSeq.Count();

								foreach (var cellInfo in cellInfoSeq)
								{
									var cell			 = npoiFile.GetCellForGetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
									// Read before the value, which may reset the style of numeric and formula cells.
									var ownStyle		 = cell?.CellStyle;
									var convertedString	 = (npoiFile.GetValueByPerformingVariousOperations(cell, formatter) ?? string.Empty).ToString();

									// With leftJustified, cells whose text is empty are skipped
									// and the padding below fills the end, so non-empty entries
									// move left. Example: texts "", "x", "y" give the descriptions
									// for x and y, then one empty entry.
									if (leftJustified && convertedString == string.Empty)
									{
										continue;
									}

									var columnStyle = (ICellStyle)null;
									// Errors from the column style lookup are ignored. The column
									// style is used only when the cell has no style of its own.
									try { columnStyle = sheet.GetColumnStyle(cellInfo.ColumnIndex); } catch { }

									var cellStyle	= ownStyle ?? columnStyle;

									if (cellStyle == null)
									{
										// A cell with no style at all gives an empty entry instead
										// of a description.
										cellAlignmentsCellNoThread.AddData(string.Empty, "");
										continue;
									}

									// Alignments other than left, center and right, or top, center
									// and bottom, such as general or justify, are reported as なし.
									var horizontalAlignment	 = "なし";
									var verticalAlignment	 = "なし";

									switch (cellStyle.Alignment)
									{
										case HorizontalAlignment.Left	:	horizontalAlignment = "左"		; break;
										case HorizontalAlignment.Center	:	horizontalAlignment = "中央"	; break;
										case HorizontalAlignment.Right	:	horizontalAlignment = "右"		; break;
									}

									switch (cellStyle.VerticalAlignment)
									{
										case VerticalAlignment.Top		:	verticalAlignment = "上"		; break;
										case VerticalAlignment.Center	:	verticalAlignment = "中央"		; break;
										case VerticalAlignment.Bottom	:	verticalAlignment = "下"		; break;
									}

									cellAlignmentsCellNoThread.AddData("垂直方向(" + verticalAlignment + ") 水平方向(" + horizontalAlignment + ")", "");
								}


								// Pads every group to the length of its cell sequence, so each
								// group keeps one entry per requested position.
								while (cellAlignmentsCellNoThread.DataCount < eachCellInfoCount)
								{
									cellAlignmentsCellNoThread.AddData(string.Empty, "");
								}
							}
						}

						updatedBook = true;
					}
					finally
					{
						try
						{
							npoiFile.RemoveSheet(sheet.SheetName);
						}
						catch when (!updatedBook)
						{

						}
					}
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("cellAlignments", cellAlignments);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Returns the formula text of each requested cell, empty for non-formula cells. Grouping,
		/// the leftJustified rule and clone handling are the same as in GetCellAlignments.
		/// </summary>
		private static BelvoRo.Data.DataClass GetCellFormulas(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("指定されたシートは存在しません。シート名: " + sheetName, "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var leftJustified = false;

				if (paramData.Exists("leftJustified") && paramData.DataType("leftJustified") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					bool.TryParse(paramData.DataValue("leftJustified"), out leftJustified);
				}

				var addParamIndex = targetSheetIndexList.Count > 1 || sheetName == "[AllSheets]";

				var cellFormulas	= new BelvoRo.Data.DataClass();


				// Removes one leading "_xlfn." prefix, so "_xlfn.CONCAT(A1,B1)" becomes
				// "CONCAT(A1,B1)". The same prefix inside the formula is left alone.
				var reFirstXlfn = new Regex(@"^_xlfn\.");

				string RemoveFirstXlfn(string elem)
				{
					return reFirstXlfn.Replace(elem, String.Empty);
				}


				var formatter		= new NPOI.SS.UserModel.DataFormatter();


				foreach (var (nameIndex, sheetIndex) in Library.Standard.Enumerate(targetSheetIndexList, 0))
				{
					var cellFormulasThread = addParamIndex ? cellFormulas.CreateThread(targetSheetNameList[nameIndex]) : cellFormulas;

					ISheet sheet		 = npoiFile.Workbook.CloneSheet(sheetIndex);
					var    updatedBook	 = false;

					try
					{
						foreach (var cellRangeInfos in cellRangeInfoList)
						{
							foreach (var cellInfoSeq in cellRangeInfos.ActualCellInfos(sheet))
							{
								var cellFormulasCellNoThread = cellFormulasThread.CreateThread("");
								var eachCellInfoCount = cellInfoSeq.Count();

								foreach (var cellInfo in cellInfoSeq)
								{
									var cell			 = npoiFile.GetCellForGetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
									var convertedFormula = string.Empty;

									if (cell != null && cell.CellType == CellType.Formula)
									{
										convertedFormula = RemoveFirstXlfn(cell.CellFormula ?? string.Empty);
									}

									// The displayed value, not the formula, decides whether
									// leftJustified skips the cell. A formula whose result shows
									// as empty is dropped from its position.
									var convertedString = (npoiFile.GetValueByPerformingVariousOperations(cell, formatter) ?? string.Empty).ToString();

									if (leftJustified && convertedString == string.Empty)
									{
										continue;
									}
	
									cellFormulasCellNoThread.AddData(convertedFormula, "");
								}


								while (cellFormulasCellNoThread.DataCount < eachCellInfoCount)
								{
									cellFormulasCellNoThread.AddData(string.Empty, "");
								}
							}
						}

						updatedBook = true;
					}
					finally
					{
						try
						{
							npoiFile.RemoveSheet(sheet.SheetName);
						}
						catch when (!updatedBook)
						{

						}
					}
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("cellFormulas", cellFormulas);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Returns the data format string of each requested cell as one flat list across all ranges
		/// and sheets. The sheets are read in place, without a clone.
		/// </summary>
		private static BelvoRo.Data.DataClass GetCellFormats(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("指定されたシートは存在しません。シート名: " + sheetName, "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}


				BelvoRo.Data.DataClass cellData = new BelvoRo.Data.DataClass();

				var formatter		= new NPOI.SS.UserModel.DataFormatter();

				foreach (var sheetIndex in targetSheetIndexList)
				{
					var sheet = npoiFile.Workbook.GetSheetAt(sheetIndex);

					// Becomes one past the highest cell index on any row, because LastCellNum is
					// the last cell index plus one. A row whose last cell is in column E (index 4)
					// gives 5.
					int nonEmptyMaxColumn = 0;

					foreach (var rowIndex in Library.Standard.Range(sheet.LastRowNum + 1))
					{
						var row = sheet.GetRow(rowIndex);

						if (row != null && nonEmptyMaxColumn < row.LastCellNum)
						{
							nonEmptyMaxColumn = row.LastCellNum;
						}
					}

					foreach (var cellRangeInfos in cellRangeInfoList)
					{
						foreach (var cellRangeInfo in cellRangeInfos)
						{
							// Works on a copy so that clamping does not alter the parsed ranges,
							// which are reused for the next sheet.
							var cellRangeInfo2 = new CellRangeInfo(cellRangeInfo);

							// An open-ended row end is cut to the last row, and an open-ended
							// column end to the widest row's last column. On a sheet where no row
							// has cells, the column end becomes -1 and no cell is read.
							if (cellRangeInfo2.To.RowIndex == int.MaxValue && sheet.LastRowNum < cellRangeInfo2.To.RowIndex)
							{
								cellRangeInfo2.To.RowIndex = sheet.LastRowNum;
							}

							if (cellRangeInfo2.To.ColumnIndex == int.MaxValue && nonEmptyMaxColumn < cellRangeInfo2.To.ColumnIndex)
							{
								cellRangeInfo2.To.ColumnIndex = nonEmptyMaxColumn - 1;
							}

							for (int rowIndex = cellRangeInfo2.From.RowIndex; rowIndex <= cellRangeInfo2.To.RowIndex; rowIndex++)
							{
								var rowI = sheet.GetRow(rowIndex);

								for (int columnIndex = cellRangeInfo2.From.ColumnIndex; columnIndex <= cellRangeInfo2.To.ColumnIndex; columnIndex++)
								{
									var cell			 = npoiFile.GetCellForGetValue(sheet, rowIndex, columnIndex);

									// An absent cell gives an empty entry, so the list keeps one
									// entry per position in the clamped ranges.
									cellData.AddData(cell?.CellStyle.GetDataFormatString() ?? string.Empty, "");
								}
							}
						}
					}
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("cellData", cellData);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Returns the NPOI cell type name of each requested cell, optionally in Japanese, as one
		/// flat list. Open-ended ranges are clamped as in GetCellFormats.
		/// </summary>
		private static BelvoRo.Data.DataClass GetCellTypes(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("指定されたシートは存在しません。シート名: " + sheetName, "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}


				var japaneseNotation = false;

				// japaneseNotation accepts 1, on or true, in any case. Any other value keeps the
				// English enum names.
				if (paramData.Exists("japaneseNotation"))
				{
					var jptStr = paramData.DataValue("japaneseNotation").ToLower();

					if (jptStr == "1" || jptStr == "on" || jptStr == "true")
					{
						japaneseNotation = true;
					}
				}


				var TypeNameDict = new Dictionary<string, string>()
				{
					{ "Blank"	, "空白"	},
					{ "Boolean"	, "真偽値"	},
					{ "Error"	, "エラー"	},
					{ "Formula"	, "計算式"	},
					{ "Numeric"	, "数値"	},
					{ "String"	, "文字列"	},
					{ "Unknown"	, "なし"	},
				};

				// Names outside the table, including the empty string of an absent cell, map to
				// なし. In English mode an absent cell stays an empty entry.
				string convertTypeNameE2J(string key_)
				{
					if (!TypeNameDict.ContainsKey(key_))
					{
						return TypeNameDict["Unknown"];
					}
					else
					{
						return TypeNameDict[key_];
					}
				}

				BelvoRo.Data.DataClass cellData = new BelvoRo.Data.DataClass();

				var formatter		= new NPOI.SS.UserModel.DataFormatter();

				foreach (var sheetIndex in targetSheetIndexList)
				{
					// This command reads from a clone of the sheet, which is removed once that
					// sheet is done.
					ISheet sheet = npoiFile.Workbook.CloneSheet(sheetIndex);

					int nonEmptyMaxColumn = 0;

					foreach (var rowIndex in Library.Standard.Range(sheet.LastRowNum + 1))
					{
						var row = sheet.GetRow(rowIndex);

						if (row != null && nonEmptyMaxColumn < row.LastCellNum)
						{
							nonEmptyMaxColumn = row.LastCellNum;
						}
					}

					foreach (var cellRangeInfos in cellRangeInfoList)
					{
						foreach (var cellRangeInfo in cellRangeInfos)
						{
							var cellRangeInfo2 = new CellRangeInfo(cellRangeInfo);

							if (cellRangeInfo2.To.RowIndex == int.MaxValue && sheet.LastRowNum < cellRangeInfo2.To.RowIndex)
							{
								cellRangeInfo2.To.RowIndex = sheet.LastRowNum;
							}

							if (cellRangeInfo2.To.ColumnIndex == int.MaxValue && nonEmptyMaxColumn < cellRangeInfo2.To.ColumnIndex)
							{
								cellRangeInfo2.To.ColumnIndex = nonEmptyMaxColumn - 1;
							}

							for (int rowIndex = cellRangeInfo2.From.RowIndex; rowIndex <= cellRangeInfo2.To.RowIndex; rowIndex++)
							{
								var rowI = sheet.GetRow(rowIndex);

								for (int columnIndex = cellRangeInfo2.From.ColumnIndex; columnIndex <= cellRangeInfo2.To.ColumnIndex; columnIndex++)
								{
									ICell cell = npoiFile.GetCellForGetValue(sheet, rowIndex, columnIndex);
									// Formula cells report Formula, not the type of their cached
									// result.
									var typeName = cell?.CellType.ToString() ?? string.Empty;
									cellData.AddData(japaneseNotation ? convertTypeNameE2J(typeName) : typeName, "");
								}
							}
						}
					}

					npoiFile.RemoveSheet(sheet.SheetName);
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("cellData", cellData);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Returns the display text of each requested cell, grouped and left-justified as in
		/// GetCellAlignments. Numeric cells can also be reformatted with a .NET format from
		/// cellFormats.
		/// </summary>
		private static BelvoRo.Data.DataClass GetCellValues(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("指定されたシートは存在しません。シート名: " + sheetName, "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(paramData.DataValue("cellRangeInfos"));
				}
				catch (Exception e)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var leftJustified = false;

				if (paramData.Exists("leftJustified") && paramData.DataType("leftJustified") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					bool.TryParse(paramData.DataValue("leftJustified"), out leftJustified);
				}

				var cellFormatInfoList = new List<CellFormatInfo>();

				// Parsed like the cellFormats of WriteCsvFile. A range that fails to parse is code
				// 8.
				if (paramData.Exists("cellFormats") && paramData.DataType("cellFormats") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					BelvoRo.Data.DataClass cellFormats = paramData.Thread("cellFormats");

					foreach (var k in cellFormats.Key)
					{
						var cellFormat		= cellFormats.Thread(k);
						var cellRangeInfos	= cellFormat.Exists("セル") ? cellFormat.DataValue("セル") : string.Empty;
						var format			= cellFormat.Exists("フォーマット") ? cellFormat.DataValue("フォーマット") : string.Empty;

						try
						{
							cellFormatInfoList.Add(new CellFormatInfo() { CellRangeInfos = new CellRangeRowDirectionInfoList(cellRangeInfos), Format = format });
						}
						catch (Exception ce)
						{
							resultData.AddData("8", "resultCode");
							resultData.AddData("フォーマットリストの解析に失敗しました。 " + ce.Message, "message");
							return resultData;
						}
					}
				}


				// Same per-sheet grouping rule as GetCellAlignments: per-sheet child threads for
				// several sheets or the [AllSheets] selector.
				var addParamIndex = targetSheetIndexList.Count > 1 || sheetName == "[AllSheets]";
				var dateRegex = new Regex(@"[yMdHmsfa]+");


				var cellValues	= new BelvoRo.Data.DataClass();
				var formatter		= new NPOI.SS.UserModel.DataFormatter();


				foreach (var (nameIndex, sheetIndex) in Library.Standard.Enumerate(targetSheetIndexList, 0))
				{
					var cellValuesThread = addParamIndex ? cellValues.CreateThread(targetSheetNameList[nameIndex]) : cellValues;

					ISheet sheet		 = npoiFile.Workbook.CloneSheet(sheetIndex);
					var    updatedBook	 = false;

					try
					{
						foreach (var cellRangeInfos in cellRangeInfoList)
						{
							foreach (var cellInfoSeq in cellRangeInfos.ActualCellInfos(sheet))
							{
								var cellValuesCellNoThread = cellValuesThread.CreateThread("");
								var eachCellInfoCount = cellInfoSeq.Count();

								foreach (var cellInfo in cellInfoSeq)
								{
									var cell			 = npoiFile.GetCellForGetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
									var convertedString	 = (npoiFile.GetValueByPerformingVariousOperations(cell, formatter) ?? string.Empty).ToString();

									CellFormatInfo format = null;

									foreach (var cfi in cellFormatInfoList)
									{
										if (cfi.CellRangeInfos.IsMatch(cellInfo.RowIndex, cellInfo.ColumnIndex))
										{
											format = cfi;
											break;
										}
									}

									// Custom formats apply only to cells whose own type is
									// Numeric. Formula cells keep their default text even when
									// their result is numeric.
									if (format != null && cell != null && cell.CellType == CellType.Numeric)
									{
										// The value is fetched again without a formatter. A
										// DateTime or a double is reformatted; any other result
										// keeps the default text.
										var eval = npoiFile.GetValueByPerformingVariousOperations(cell, null);

										try
										{
											if (eval is DateTime)
											{
												convertedString = ((DateTime)eval).ToString(format.Format);
											}
											else if (eval is double)
											{
												var num = (double)eval;
												
												try
												{
													// Example: 7 with "000" gives "007". If formatting
													// the double throws, it is retried on the value
													// truncated to int; an error in that retry, or in
													// the DateTime path, gives #ERROR.
													convertedString = num.ToString(format.Format);
												}
												catch
												{
													convertedString = ((int)num).ToString(format.Format);		
												}
											}
										}
										catch
										{
											convertedString = "#ERROR";
										}
									}

									if (leftJustified && convertedString == string.Empty)
									{
										continue;
									}
	
									cellValuesCellNoThread.AddData(convertedString, "");
								}


								while (cellValuesCellNoThread.DataCount < eachCellInfoCount)
								{
									cellValuesCellNoThread.AddData(string.Empty, "");
								}
							}
						}

						updatedBook = true;
					}
					finally
					{
						try
						{
							npoiFile.RemoveSheet(sheet.SheetName);
						}
						catch when (!updatedBook)
						{

						}
					}
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.SetThread("cellValues", cellValues);
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Marks the matched sheets as selected and deselects all others. It then makes the first
		/// match the active sheet and sets the workbook's Update flag.
		/// </summary>
		private static BelvoRo.Data.DataClass SetActiveSheet(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToNpoi();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var npoiFile = excelFile.NpoiFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				// A blank name is rejected with its own code, separate from a missing one.
				if (string.IsNullOrWhiteSpace(sheetName))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}


				var targetSheetIndexList	= new List<int>();
				var targetSheetNameList		= new List<string>();

				npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, null);

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("指定されたシートは存在しません。 " + sheetName, "message");
					return resultData;
				}

				// Set of matched sheet indexes for the selection pass below.
				var targetSheetDict = new Dictionary<int, bool>();

				foreach (var i in targetSheetIndexList)
				{
					targetSheetDict[i] = true;
				}


				foreach (var i in Library.Standard.Range(npoiFile.Workbook.NumberOfSheets))
				{
					npoiFile.Workbook.GetSheetAt(i).SetActive(targetSheetDict.ContainsKey(i));
				}

				// The first match becomes the active sheet, and its name is echoed back as
				// activeSheet.
				npoiFile.Workbook.SetActiveSheet(targetSheetIndexList[0]);
				npoiFile.Update = true;

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.AddData(targetSheetNameList[0], "activeSheet");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Applies one of a fixed set of named number formats to the requested cells, rows or
		/// columns through the Open XML view.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellFormatName(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					// Formatting needs the Open XML view. When OpenXmlFile is still null after the
					// switch, the file is treated as .xls and refused with code 4.
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して書式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				// Fills the WorksheetPart map and the lists of matched names. Names that match no
				// sheet land in targetSheetIdList, so code 6 applies only when both lists are
				// empty.
				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}


				if (!paramData.Exists("cellFormatName"))
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("セル書式名を指定してください。パラメーター: cellFormatName", "message");
					return resultData;
				}

				string cellFormatNameE2J = paramData.DataValue("cellFormatName");
				string cellFormatString  = string.Empty;

				// Names are matched exactly. An unknown name sets nothing, and the command still
				// returns code 0.
				switch (cellFormatNameE2J)
				{
					case "標準"				: cellFormatString = "G/標準";						break;
					case "日付"				: cellFormatString = "yyyy/m/d";					break;
					case "日付(年月日)"		: cellFormatString = @"[$-F800]dddd\,\ mmmm\ dd\,\ yyyy";	break;
					case "文字列"			: cellFormatString = "@";							break;
					case "数値"				: cellFormatString = "0_ ";							break;
					case "数値(1)"			: cellFormatString = "0.0_ ";						break;
					case "数値(2)"			: cellFormatString = "0.00_ ";						break;
					default					: cellFormatString = null;							break;
				}

				if (cellFormatString != null)
				{
					var worksheetUpdated = false;

					// Only existing sheets are formatted. Names in targetSheetIdList are not
					// created by this command.
					foreach (var sheetName_ in targetSheetNameList)
					{
						var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
						var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
						var thisSheetUpdated = false;

						foreach (var cellRangeInfos in cellRangeInfoList)
						{
							foreach (var cellRangeInfo in cellRangeInfos)
							{
								// A range spanning all rows is applied as a column format, a range
								// spanning all columns as a row format, and any other range cell
								// by cell. A range that spans both takes the column branch.
								if (cellRangeInfo.From.RowIndex == 0 && cellRangeInfo.To.RowIndex == Int32.MaxValue)
								{
									for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
									{
										openXmlFile.SetNumberFormatForColumn(worksheet, columnIndex, cellFormatString);

										if (!thisSheetUpdated)
										{
											thisSheetUpdated = true;
										}
									}
								}
								else if (cellRangeInfo.From.ColumnIndex == 0 && cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
								{
									for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
									{
										openXmlFile.SetNumberFormatForRow(sheetData, rowIndex, cellFormatString);

										if (!thisSheetUpdated)
										{
											thisSheetUpdated = true;
										}
									}
								}
								else
								{
									for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
									{
										for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
										{
											openXmlFile.SetNumberFormatForCell(sheetData, rowIndex, columnIndex, cellFormatString);

											if (!thisSheetUpdated)
											{
												thisSheetUpdated = true;
											}
										}
									}
								}
							}
						}

						// The dimension reference is refreshed only for sheets that changed.
						// UpdateWorksheet is set once any sheet changed.
						if (thisSheetUpdated)
						{
							openXmlFile.UpdateDimensionRef(worksheet);

							if (!worksheetUpdated)
							{
								worksheetUpdated = true;
							}
						}
					}


					if (worksheetUpdated)
					{
						openXmlFile.UpdateWorksheet = true;
					}
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Works like SetCellFormatName, except that the cellFormat parameter is used as the number
		/// format string without translation.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellFormat(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して書式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}


				if (!paramData.Exists("cellFormat"))
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("セル書式を指定してください。パラメーター: cellFormat", "message");
					return resultData;
				}

				string cellFormat = paramData.DataValue("cellFormat");

				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
					var thisSheetUpdated = false;

					foreach (var cellRangeInfos in cellRangeInfoList)
					{
						foreach (var cellRangeInfo in cellRangeInfos)
						{
							if (cellRangeInfo.From.RowIndex == 0 && cellRangeInfo.To.RowIndex == Int32.MaxValue)
							{
								for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
								{
									// A column-wide format goes to the worksheet's column
									// definition; row and cell formats go through the sheet data
									// cache.
									openXmlFile.SetNumberFormatForColumn(worksheet, columnIndex, cellFormat);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
							else if (cellRangeInfo.From.ColumnIndex == 0 && cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
							{
								for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
								{
									openXmlFile.SetNumberFormatForRow(sheetData, rowIndex, cellFormat);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
							else
							{
								for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
								{
									for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
									{
										openXmlFile.SetNumberFormatForCell(sheetData, rowIndex, columnIndex, cellFormat);

										if (!thisSheetUpdated)
										{
											thisSheetUpdated = true;
										}
									}
								}
							}
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Applies a grid of format strings from cellFormats to cells. Each yielded cell takes its
		/// format from the same row and column position in that grid.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellFormats(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して書式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				// Here a selector that matched no existing sheet is code 7, with the unmatched
				// names listed.
				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// A single group holding one one-cell range is widened in place to be open-ended
				// on both axes. ActualCellInfos, given the grid below, then decides which cells
				// are yielded from that starting cell.
				if (cellRangeInfoList.Count() == 1)
				{
					var cellRangeInfoColumn = cellRangeInfoList.ElementAt(0);

					if (cellRangeInfoColumn.Count() == 1)
					{
						var cellRangeInfo = cellRangeInfoColumn[0];

						if (cellRangeInfo.From.RowIndex == cellRangeInfo.To.RowIndex && cellRangeInfo.From.ColumnIndex == cellRangeInfo.To.ColumnIndex)
						{
							cellRangeInfo.To.RowIndex    = Int32.MaxValue;
							cellRangeInfo.To.ColumnIndex = Int32.MaxValue;
						}
					}
				}


				// Grid of strings: one inner list per thread child of cellFormats and one string
				// per plain value inside it. Entries of other types are skipped.
				var cellRangeInfoJIndexList = new List<List<string>>();

				if (paramData.Exists("cellFormats") && paramData.DataType("cellFormats") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					var cellFormats = paramData.Thread("cellFormats");

					foreach (var k in cellFormats.Key)
					{
						if (cellFormats.DataType(k) == BelvoRo.Data.DataClass.eDataType.THREAD)
						{
							var cellRangeInfoJIndex = new List<string>();
							cellRangeInfoJIndexList.Add(cellRangeInfoJIndex);

							var cellFormatsI = cellFormats.Thread(k);

							foreach (var kI in cellFormatsI.Key)
							{
								if (cellFormatsI.DataType(kI) == BelvoRo.Data.DataClass.eDataType.DATA)
								{
									var cellFormat = cellFormatsI.DataValue(kI);
									cellRangeInfoJIndex.Add(cellFormat);
								}
							}
						}
					}
				}

				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
					var thisSheetUpdated = false;

					// Each cell yielded at position (row, col) takes grid[row][col]. Null
					// positions are skipped and change nothing.
					foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(cellRangeInfoJIndexList), 0))
					{
						foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
						{
							if (cellInfo != null)
							{
								var format = cellRangeInfoJIndexList[rowIndex][colIndex];
								openXmlFile.SetNumberFormatForCell(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, format);

								if (!thisSheetUpdated)
								{
									thisSheetUpdated = true;
								}
							}
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Sets one alignment value, passed to OpenXmlFile as given, on cells, rows or columns. The
		/// range shapes are handled as in SetCellFormatName.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellAlignment(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して書式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}


				if (!paramData.Exists("cellAlignment"))
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("寄せを指定してください。パラメーター: cellAlignment", "message");
					return resultData;
				}

				string cellAlignment = paramData.DataValue("cellAlignment");

				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
					var thisSheetUpdated = false;

					foreach (var cellRangeInfos in cellRangeInfoList)
					{
						foreach (var cellRangeInfo in cellRangeInfos)
						{
							// A range spanning all rows sets the column alignment, one spanning
							// all columns sets the row alignment, and anything else is set cell by
							// cell.
							if (cellRangeInfo.From.RowIndex == 0 && cellRangeInfo.To.RowIndex == Int32.MaxValue)
							{
								for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
								{
									openXmlFile.SetAlignmentForColumn(worksheet, columnIndex, cellAlignment);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
							else if (cellRangeInfo.From.ColumnIndex == 0 && cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
							{
								for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
								{
									openXmlFile.SetAlignmentForRow(sheetData, rowIndex, cellAlignment);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
							else
							{
								for (int rowIndex = cellRangeInfo.From.RowIndex; rowIndex <= cellRangeInfo.To.RowIndex; rowIndex++)
								{
									for (int columnIndex = cellRangeInfo.From.ColumnIndex; columnIndex <= cellRangeInfo.To.ColumnIndex; columnIndex++)
									{
										openXmlFile.SetAlignmentForCell(sheetData, rowIndex, columnIndex, cellAlignment);

										if (!thisSheetUpdated)
										{
											thisSheetUpdated = true;
										}
									}
								}
							}
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Sets a grid of alignment values from cellAlignments. Cells are positioned and widened
		/// from one cell as in SetCellFormats.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellAlignments(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して寄せを設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// A lone one-cell range is widened in place to open-ended, as in SetCellFormats.
				if (cellRangeInfoList.Count() == 1)
				{
					var cellRangeInfoColumn = cellRangeInfoList.ElementAt(0);

					if (cellRangeInfoColumn.Count() == 1)
					{
						var cellRangeInfo = cellRangeInfoColumn[0];

						if (cellRangeInfo.From.RowIndex == cellRangeInfo.To.RowIndex && cellRangeInfo.From.ColumnIndex == cellRangeInfo.To.ColumnIndex)
						{
							cellRangeInfo.To.RowIndex    = Int32.MaxValue;
							cellRangeInfo.To.ColumnIndex = Int32.MaxValue;
						}
					}
				}


				var cellRangeInfoJIndexList = new List<List<string>>();

				if (paramData.Exists("cellAlignments") && paramData.DataType("cellAlignments") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					BelvoRo.Data.DataClass cellAlignments = paramData.Thread("cellAlignments");

					foreach (var k in cellAlignments.Key)
					{
						if (cellAlignments.DataType(k) == BelvoRo.Data.DataClass.eDataType.THREAD)
						{
							var cellRangeInfoJIndex = new List<string>();
							cellRangeInfoJIndexList.Add(cellRangeInfoJIndex);

							BelvoRo.Data.DataClass cellAlignmentsI = cellAlignments.Thread(k);

							foreach (var kI in cellAlignmentsI.Key)
							{
								if (cellAlignmentsI.DataType(kI) == BelvoRo.Data.DataClass.eDataType.DATA)
								{
									var cellAlignment = cellAlignmentsI.DataValue(kI);
									cellRangeInfoJIndex.Add(cellAlignment);
								}
							}
						}
					}
				}

				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
					var thisSheetUpdated = false;

					// Each cell yielded at position (row, col) takes cellAlignments
					// grid[row][col]; null positions are skipped.
					foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(cellRangeInfoJIndexList), 0))
					{
						foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
						{
							if (cellInfo != null)
							{
								openXmlFile.SetAlignmentForCell(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, cellRangeInfoJIndexList[rowIndex][colIndex]);

								if (!thisSheetUpdated)
								{
									thisSheetUpdated = true;
								}
							}
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Writes one formula to every requested cell of the matched sheets and creates any named
		/// sheet that does not exist. Full recalculation is requested when anything changed.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellFormula(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				foreach (var cellRangeInfos in cellRangeInfoList)
				{
					foreach (var cellRangeInfo in cellRangeInfos)
					{
						// Open-ended ranges are refused with code 9, because every cell in the
						// range would be written.
						if (cellRangeInfo.To.RowIndex == Int32.MaxValue || cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
						{
							resultData.AddData("9", "resultCode");
							resultData.AddData("行や列の終端を指定してください。セル情報: " + cellRangeInfosString, "message");
							return resultData;
						}
					}
				}


				if (!paramData.Exists("cellFormula"))
				{
					resultData.AddData("10", "resultCode");
					resultData.AddData("式を指定してください。パラメーター: cellFormula", "message");
					return resultData;
				}

				string cellFormulaString = paramData.DataValue("cellFormula");

				// Shared by existing and newly added sheets. It returns whether any cell was
				// written.
				bool setCellFormulasForSheet(OpenXmlFile.SheetDataCache sheetDataCache)
				{
					var thisSheetUpdated = false;

					foreach (var (_, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(), 0))
					{
						foreach (var (_, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
						{
							if (cellInfo != null)
							{
								openXmlFile.SetFormulaByPerformingVariousOperations(sheetDataCache, cellInfo.RowIndex, cellInfo.ColumnIndex, cellFormulaString);

								if (!thisSheetUpdated)
								{
									thisSheetUpdated = true;
								}
							}
						}
					}

					return thisSheetUpdated;
				}


				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet = targetSheetInfoDict[sheetName_].Worksheet;

					if (setCellFormulasForSheet(new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet))))
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				// Each unmatched name becomes a new sheet that receives the formula. Its dimension
				// is refreshed even if no cell was written.
				foreach (var sheetName_ in targetSheetIdList)
				{
					var worksheet = openXmlFile.AddNewSheet(sheetName_);
					setCellFormulasForSheet(new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet)));
					openXmlFile.UpdateDimensionRef(worksheet);

					if (!worksheetUpdated)
					{
						worksheetUpdated = true;
					}
				}


				if (worksheetUpdated)
				{
					// ForceFullCalculation runs only when at least one sheet changed, just before
					// UpdateWorksheet is set.
					openXmlFile.ForceFullCalculation();
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Writes a grid of formulas from cellFormulas to existing sheets, positioned as in
		/// SetCellFormats, and then requests full recalculation.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellFormulas(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				var openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して式を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}

				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				if (cellRangeInfoList.Count() == 1)
				{
					var cellRangeInfoColumn = cellRangeInfoList.ElementAt(0);

					if (cellRangeInfoColumn.Count() == 1)
					{
						var cellRangeInfo = cellRangeInfoColumn[0];

						if (cellRangeInfo.From.RowIndex == cellRangeInfo.To.RowIndex && cellRangeInfo.From.ColumnIndex == cellRangeInfo.To.ColumnIndex)
						{
							cellRangeInfo.To.RowIndex    = Int32.MaxValue;
							cellRangeInfo.To.ColumnIndex = Int32.MaxValue;
						}
					}
				}


				var cellRangeInfoJIndexList = new List<List<string>>();

				if (paramData.Exists("cellFormulas") && paramData.DataType("cellFormulas") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					BelvoRo.Data.DataClass cellFormulas = paramData.Thread("cellFormulas");

					foreach (var k in cellFormulas.Key)
					{
						if (cellFormulas.DataType(k) == BelvoRo.Data.DataClass.eDataType.THREAD)
						{
							var cellRangeInfoJIndex = new List<string>();
							cellRangeInfoJIndexList.Add(cellRangeInfoJIndex);

							BelvoRo.Data.DataClass cellFormulasI = cellFormulas.Thread(k);

							foreach (var kI in cellFormulasI.Key)
							{
								if (cellFormulasI.DataType(kI) == BelvoRo.Data.DataClass.eDataType.DATA)
								{
									var cellFormula = cellFormulasI.DataValue(kI);
									cellRangeInfoJIndex.Add(cellFormula);
								}
							}
						}
					}
				}


				var worksheetUpdated = false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
					var thisSheetUpdated = false;


					foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(cellRangeInfoJIndexList), 0))
					{
						foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
						{
							if (cellInfo != null)
							{
								// Each yielded cell takes the formula at the same grid position;
								// null positions are skipped.
								var formula = cellRangeInfoJIndexList[rowIndex][colIndex];
								openXmlFile.SetFormulaByPerformingVariousOperations(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, formula);

								if (!thisSheetUpdated)
								{
									thisSheetUpdated = true;
								}
							}
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.ForceFullCalculation();
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Writes one value to every requested cell. It switches to Open XML to check the file
		/// type, but when an NpoiFile is also present the NPOI path does the writing and creates
		/// missing sheets with CreateSheet.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellValue(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				var npoiFile	= (NpoiFile)null;
				var openXmlFile	= (OpenXmlFile)null;

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// Both views are read here. Because OpenXmlFile must be non-null below, the NPOI
				// branch runs only when the ExcelFile exposes both views.
				npoiFile	= excelFile.NpoiFile;
				openXmlFile	= excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して値を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				// The parser of the view that will write is used. The NPOI parser leaves
				// targetSheetInfoDict empty.
				if (npoiFile != null)
				{
					npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}
				else
				{
					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}


				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				foreach (var cellRangeInfos in cellRangeInfoList)
				{
					foreach (var cellRangeInfo in cellRangeInfos)
					{
						// Open-ended ranges are refused with code 9, as in SetCellFormula.
						if (cellRangeInfo.To.RowIndex == Int32.MaxValue || cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
						{
							resultData.AddData("9", "resultCode");
							resultData.AddData("行や列の終端を指定してください。セル情報: " + cellRangeInfosString, "message");
							return resultData;
						}
					}
				}


				if (!paramData.Exists("cellValue"))
				{
					resultData.AddData("10", "resultCode");
					resultData.AddData("値を指定してください。パラメーター: cellValue", "message");
					return resultData;
				}
				string cellValueString = paramData.DataValue("cellValue");

				bool updatedBook = false;

				if (npoiFile != null)
				{
					var formatter = new NPOI.SS.UserModel.DataFormatter();

					// Fills every requested cell of one sheet. GetCellForSetValue supplies the
					// cell, and SetValueByPerformingVariousOperations converts the value text with
					// the formatter.
					void prepareCellIndexAndFormula(ISheet sheet)
					{
						foreach (var (_, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(), 0))
						{
							foreach (var (_, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
							{
								if (cellInfo != null)
								{
									var cell = npoiFile.GetCellForSetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
									npoiFile.SetValueByPerformingVariousOperations(cell, cellValueString, formatter);

									if (!updatedBook)
									{
										updatedBook = true;
									}
								}
							}
						}
					}


					foreach (var sheetIndex in targetSheetIndexList)
					{
						var sheet = npoiFile.Workbook.GetSheetAt(sheetIndex);
						prepareCellIndexAndFormula(sheet);
					}

					// New sheets count as a change even if no cell is written to them.
					foreach (var sheetName_ in targetSheetIdList)
					{
						var sheet = npoiFile.Workbook.CreateSheet(sheetName_);
						prepareCellIndexAndFormula(sheet);

						if (!updatedBook)
						{
							updatedBook = true;
						}
					}


					if (updatedBook)
					{
						npoiFile.Update = true;
					}
				}
				else
				{
					// Open XML counterpart that writes the value text into each cell. Its result
					// tells whether the sheet's dimension must be refreshed.
					bool setCellFormulasForSheet(OpenXmlFile.SheetDataCache sheetDataCache)
					{
						var thisSheetUpdated = false;

						foreach (var (_, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(), 0))
						{
							foreach (var (_, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
							{
								if (cellInfo != null)
								{
									openXmlFile.SetValueByPerformingVariousOperations(sheetDataCache, cellInfo.RowIndex, cellInfo.ColumnIndex, cellValueString);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
						}

						return thisSheetUpdated;
					}


					foreach (var sheetName_ in targetSheetNameList)
					{
						var worksheet = targetSheetInfoDict[sheetName_].Worksheet;

						if (setCellFormulasForSheet(new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet))))
						{
							openXmlFile.UpdateDimensionRef(worksheet);

							if (!updatedBook)
							{
								updatedBook = true;
							}
						}
					}


					// Each unmatched name becomes a new sheet; its dimension is refreshed and the
					// book is marked changed.
					foreach (var sheetName_ in targetSheetIdList)
					{
						var worksheet = openXmlFile.AddNewSheet(sheetName_);
						setCellFormulasForSheet(new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet)));
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!updatedBook)
						{
							updatedBook = true;
						}
					}


					if (updatedBook)
					{
						openXmlFile.UpdateWorksheet = true;
					}
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Writes a grid of values, or one grid per range group, to existing sheets. It reports
		/// progress about once a second and stops when a cancel is requested.
		/// </summary>
		private static BelvoRo.Data.DataClass SetCellValues(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				var npoiFile	= (NpoiFile)null;
				var openXmlFile	= (OpenXmlFile)null;

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				npoiFile	= excelFile.NpoiFile;
				openXmlFile	= excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して値を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				if (npoiFile != null)
				{
					npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}
				else
				{
					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}
				string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// Every group holding a single one-cell range is widened in place to open-ended,
				// not only when there is just one group.
				foreach (var cellRangeInfoColumn in cellRangeInfoList)
				{
					if (cellRangeInfoColumn.Count() == 1)
					{
						var cellRangeInfo = cellRangeInfoColumn[0];

						if (cellRangeInfo.From.RowIndex == cellRangeInfo.To.RowIndex && cellRangeInfo.From.ColumnIndex == cellRangeInfo.To.ColumnIndex)
						{
							cellRangeInfo.To.RowIndex    = Int32.MaxValue;
							cellRangeInfo.To.ColumnIndex = Int32.MaxValue;
						}
					}
				}


				var cellRangeInfoJIndexList		= new List<List<string>>();
				var cellRangeInfoIJIndexList	= new List<List<List<string>>>();

				// With one range group, cellValues is read as a grid (rows of values). With
				// several, it is read as one grid per group (groups of rows of values), so the
				// caller's nesting depth must match the group count.
				if (paramData.Exists("cellValues") && paramData.DataType("cellValues") == BelvoRo.Data.DataClass.eDataType.THREAD)
				{
					if (cellRangeInfoList.Count() == 1)
					{
						BelvoRo.Data.DataClass cellFormulas = paramData.Thread("cellValues");

						foreach (var k in cellFormulas.Key)
						{
							if (cellFormulas.DataType(k) == BelvoRo.Data.DataClass.eDataType.THREAD)
							{
								var cellRangeInfoJIndex = new List<string>();
								cellRangeInfoJIndexList.Add(cellRangeInfoJIndex);

								BelvoRo.Data.DataClass cellFormulasI = cellFormulas.Thread(k);

								foreach (var kI in cellFormulasI.Key)
								{
									if (cellFormulasI.DataType(kI) == BelvoRo.Data.DataClass.eDataType.DATA)
									{
										var cellFormula = cellFormulasI.DataValue(kI);
										cellRangeInfoJIndex.Add(cellFormula);
									}
								}
							}
						}
					}
					else if (1 < cellRangeInfoList.Count())
					{
						BelvoRo.Data.DataClass cellValues = paramData.Thread("cellValues");

						foreach (var k in cellValues.Key)
						{
							if (cellValues.DataType(k) == BelvoRo.Data.DataClass.eDataType.THREAD)
							{
								var cellRangeInfoJIndexListI = new List<List<string>>();
								cellRangeInfoIJIndexList.Add(cellRangeInfoJIndexListI);

								BelvoRo.Data.DataClass cellValuesI = cellValues.Thread(k);

								foreach (var kI in cellValuesI.Key)
								{
									if (cellValuesI.DataType(kI) == BelvoRo.Data.DataClass.eDataType.THREAD)
									{
										var cellRangeInfoJIndex = new List<string>();
										cellRangeInfoJIndexListI.Add(cellRangeInfoJIndex);

										BelvoRo.Data.DataClass cellValuesJ = cellValuesI.Thread(kI);

										foreach (var kJ in cellValuesJ.Key)
										{
											if (cellValuesJ.DataType(kJ) == BelvoRo.Data.DataClass.eDataType.DATA)
											{
												var cellValue = cellValuesJ.DataValue(kJ);
												cellRangeInfoJIndex.Add(cellValue);
											}
										}
									}
								}
							}
						}
					}
				}


				var totalSetCount	= 0;
				// Milliseconds that must pass between progress reports.
				var progressCount	= 1000;
				var sw				= Stopwatch.StartNew();

				// Progress starts at 0 of 0. Later reports write the running total as both count
				// and max, so no overall total is published.
				WriteProgress(0, 0);


				var updatedBook = false;

				if (npoiFile != null)
				{
					var formatter = new NPOI.SS.UserModel.DataFormatter();


					foreach (var sheetIndex in targetSheetIndexList)
					{
						var sheet = npoiFile.Workbook.GetSheetAt(sheetIndex);

						// The NPOI branch reads only the single-group grid.
						foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(cellRangeInfoJIndexList), 0))
						{
							foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
							{
								if (cellInfo != null)
								{
									var cell = npoiFile.GetCellForSetValue(sheet, cellInfo.RowIndex, cellInfo.ColumnIndex);
									npoiFile.SetValueByPerformingVariousOperations(cell, cellRangeInfoJIndexList[rowIndex][colIndex], formatter);

									if (!updatedBook)
									{
										updatedBook = true;
									}


									totalSetCount++;

									// Once more than a second has passed since the last report,
									// progress is written, the cancel flag is polled and the timer
									// restarts. A cancel throws to the outer catch; cells written
									// so far stay changed in memory, and the update flag is not
									// set.
									if (progressCount < sw.ElapsedMilliseconds)
									{
										WriteProgress(totalSetCount, totalSetCount);
										ThrowIfCanceled();
										sw.Restart();
									}
								}
							}
						}
					}


					if (updatedBook)
					{
						npoiFile.Update = true;
					}
				}
				else
				{
					foreach (var sheetName_ in targetSheetNameList)
					{
						var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
						var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
						var thisSheetUpdated = false;

						// The single-group grid is used when it has rows. The per-group form is
						// used only when that grid is empty.
						if (cellRangeInfoJIndexList.Count > 0)
						{
							foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(cellRangeInfoJIndexList), 0))
							{
								foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
								{
									if (cellInfo != null)
									{
										openXmlFile.SetValueByPerformingVariousOperations(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, cellRangeInfoJIndexList[rowIndex][colIndex]);

										if (!thisSheetUpdated)
										{
											thisSheetUpdated = true;
										}
										

										totalSetCount++;

										if (progressCount < sw.ElapsedMilliseconds)
										{
											WriteProgress(totalSetCount, totalSetCount);
											ThrowIfCanceled();
											sw.Restart();
										}
									}
								}
							}
						}
						else if (cellRangeInfoIJIndexList.Count > 0)
						{
							// Group i pairs with grid i. A group with no grid of its own ends the
							// loop.
							foreach (var (rangeIndex, cellRangeInfoColumn) in Library.Standard.Enumerate(cellRangeInfoList, 0))
							{
								if (rangeIndex >= cellRangeInfoIJIndexList.Count)
								{
									break;
								}

								foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoColumn.ActualCellInfos(cellRangeInfoIJIndexList[rangeIndex]), 0))
								{
									foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
									{
										if (cellInfo != null)
										{
											openXmlFile.SetValueByPerformingVariousOperations(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, cellRangeInfoIJIndexList[rangeIndex][rowIndex][colIndex]);

											if (!thisSheetUpdated)
											{
												thisSheetUpdated = true;
											}


											totalSetCount++;

											if (progressCount < sw.ElapsedMilliseconds)
											{
												WriteProgress(totalSetCount, totalSetCount);
												ThrowIfCanceled();
												sw.Restart();
											}
										}
									}
								}
							}
						}

						// Sheets that changed get their dimension refreshed, and the workbook is
						// then flagged with UpdateWorksheet.
						if (thisSheetUpdated)
						{
							openXmlFile.UpdateDimensionRef(worksheet);

							if (!updatedBook)
							{
								updatedBook = true;
							}
						}
					}


					if (updatedBook)
					{
						openXmlFile.UpdateWorksheet = true;
					}
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}


		/// <summary>
		/// Searches exactly one existing sheet for the first row, at or after startLine, in which
		/// every column named by cellRangeInfos is empty or missing. The result is returned as a
		/// 1-based row number.
		/// </summary>
		private static BelvoRo.Data.DataClass FindFirstEmptyRow(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				var npoiFile	= (NpoiFile)null;
				var openXmlFile	= (OpenXmlFile)null;

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				npoiFile	= excelFile.NpoiFile;
				openXmlFile	= excelFile.OpenXmlFile;

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList = new List<int>();
				var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList    = new List<string>();
				var targetSheetNameList  = new List<string>();

				if (npoiFile != null)
				{
					npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}
				else
				{
					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}

				// More than one matched sheet is code 7; the search runs on a single sheet.
				if (1 < targetSheetNameList.Count)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("シートは1つ指定してください。シート名: " + string.Join(", ", targetSheetNameList), "message");
					return resultData;
				}

				if (!paramData.Exists("cellRangeInfos"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
					return resultData;
				}

				var cellRangeInfosString = paramData.DataValue("cellRangeInfos");
				CellRangeRowDirectionInfoList cellRangeInfoList = null;

				try
				{
					cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
				}
				catch (Exception e)
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// Each range is cut to its start row, since only its columns are used. An
				// open-ended column end is refused.
				foreach (var cellRangeInfos in cellRangeInfoList)
				{
					foreach (var cellRangeInfo in cellRangeInfos)
					{
						cellRangeInfo.To.RowIndex = cellRangeInfo.From.RowIndex;

						if (cellRangeInfo.To.ColumnIndex == Int32.MaxValue)
						{
							resultData.AddData("8", "resultCode");
							resultData.AddData("列の終端を指定してください。セル情報: " + cellRangeInfosString, "message");
							return resultData;
						}
					}
				}


				// Zero-based start index. Without startLine the search starts at index 1, the
				// second row; a given startLine n of 1 or more starts at index n - 1.
				int startLine = 1;

				if (paramData.Exists("startLine") && paramData.DataType("startLine") == BelvoRo.Data.DataClass.eDataType.DATA)
				{
					var startLineStr = paramData.DataValue("startLine");

					if (Int32.TryParse(startLineStr, out startLine) && 0 < startLine)
					{
						startLine--;
					}
					else
					{
						resultData.AddData("9", "resultCode");
						resultData.AddData("検索開始行は1以上の整数を指定してください。 startLine: " + startLineStr, "message");
						return resultData;
					}
				}


				// Zero-based row found by the search. It is reported as firstEmptyRow + 1.
				int firstEmptyRow = 1;
				var useColumnIndexList = new List<int>();

				// Collects the column indexes of every cell the collapsed ranges yield. If the
				// list ends up empty, the first existing row already counts as empty.
				foreach (var cellRangeInfos in cellRangeInfoList.ActualCellInfos())
				{
					foreach (var cellInfo in cellRangeInfos)
					{
						if (cellInfo != null)
						{
							useColumnIndexList.Add(cellInfo.ColumnIndex);
						}
					}
				}

				if (npoiFile != null)
				{
					foreach (var sheetIndex in targetSheetIndexList)
					{
						var sheet = npoiFile.Workbook.GetSheetAt(sheetIndex);

						// A missing row ends the search at once. Otherwise the row is empty only
						// if every listed column is absent or has empty text. Example: columns A
						// and C with startLine 3, rows 3 and 4 filled and row 5 empty in A and C
						// gives emptyRowNo 5.
						for (int rowIndex = startLine; rowIndex < Int32.MaxValue; rowIndex++)
						{
							if (!npoiFile.ExistsRow(sheet, rowIndex))
							{
								firstEmptyRow = rowIndex;
								break;
							}
							else
							{
								int emptyColumnCount = 0;

								foreach (var colIndex in useColumnIndexList)
								{
									ICell cell = npoiFile.GetCellForGetValue(sheet, rowIndex, colIndex);

									if (cell == null)
									{
										emptyColumnCount++;
									}
									else if (string.IsNullOrEmpty(npoiFile.GetValueByPerformingVariousOperations(cell, null).ToString()))
									{
										emptyColumnCount++;
									}
								}

								if (emptyColumnCount == useColumnIndexList.Count)
								{
									firstEmptyRow = rowIndex;
									break;
								}
							}
						}
					}
				}
				else
				{
					// Shared strings are resolved through the workbook's shared string table.
					// ElementAt walks the items, so each lookup takes time linear in the table
					// size.
					var wsPart				= openXmlFile.WorkbookPart.SharedStringTablePart.SharedStringTable;
					var sharedStringItems	= wsPart.Elements<DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>();


					foreach (var sheetName_ in targetSheetNameList)
					{
						var sheetData = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(targetSheetInfoDict[sheetName_].Worksheet));

						for (int rowIndex = startLine; rowIndex < Int32.MaxValue; rowIndex++)
						{
							if (!sheetData.ExistsRow(rowIndex))
							{
								firstEmptyRow = rowIndex;
								break;
							}
							else
							{
								int emptyColumnCount = 0;

								foreach (var colIndex in useColumnIndexList)
								{
									if (!sheetData.ExistsCell(rowIndex, colIndex))
									{
										emptyColumnCount++;
									}
									else
									{
										// GetOrCreateCell is reached only after ExistsCell
										// returned true.
										var cell = sheetData.GetOrCreateCell(rowIndex, colIndex);
										var cellValue	= cell.CellValue?.Text;

										// A shared-string cell holds an index into the table, and
										// the item's inner text is its value. Other cells use
										// their raw value text.
										if (cellValue != null && cell.DataType != null && cell.DataType == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString)
										{
											if (Int32.TryParse(cellValue, out int sharedStringIndex))
											{
												cellValue = sharedStringItems.ElementAt(sharedStringIndex).InnerText;
											}
										}

										if (string.IsNullOrEmpty(cellValue))
										{
											emptyColumnCount++;
										}
									}
								}

								if (emptyColumnCount == useColumnIndexList.Count)
								{
									firstEmptyRow = rowIndex;
									break;
								}
							}
						}
					}
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
				resultData.AddData((firstEmptyRow + 1).ToString(), "emptyRowNo");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Loads a CSV file into a workbook named by file name. It uses its own temporary ExcelFile
		/// in the Open XML view, separate from mExcelFiles, and disposes it at the end.
		/// </summary>
		private static BelvoRo.Data.DataClass ReadCsvFile(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("outputExcelFileName") || paramData.DataType("outputExcelFileName") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("出力Excelファイル名を指定してください。パラメーター: outputExcelFileName", "message");
					return resultData;
				}
				var outputExcelFileName = paramData.DataValue("outputExcelFileName");

				ExcelFile   excelFile = null;
				try
				{
					excelFile = new ExcelFile(outputExcelFileName);
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				// The using block disposes the ExcelFile on every return path from here on,
				// including the early error returns.
				using (excelFile)
				{
					var openXmlFile	= excelFile.OpenXmlFile;

					if (openXmlFile == null)
					{
						resultData.AddData("3", "resultCode");
						resultData.AddData("csvファイル入力に使用できるファイルは、xlsxファイルのみです。 outputExcelFileName: " + outputExcelFileName, "message");
						return resultData;
					}


					if (!paramData.Exists("sheetName"))
					{
						resultData.AddData("4", "resultCode");
						resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
						return resultData;
					}

					string sheetName = paramData.DataValue("sheetName");

					var targetSheetIndexList = new List<int>();
					var targetSheetInfoDict  = new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
					var targetSheetIdList    = new List<string>();
					var targetSheetNameList  = new List<string>();

					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);

					if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
					{
						resultData.AddData("5", "resultCode");
						resultData.AddData("シートが指定されていません。", "message");
						return resultData;
					}

					if (targetSheetIndexList.Count == 0)
					{
						resultData.AddData("6", "resultCode");
						resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
						return resultData;
					}


					if (!paramData.Exists("inputCsvFileName") || paramData.DataType("inputCsvFileName") != BelvoRo.Data.DataClass.eDataType.DATA)
					{
						resultData.AddData("7", "resultCode");
						resultData.AddData("入力csvファイル名を指定してください。パラメーター: inputCsvFileName", "message");
						return resultData;
					}
					var inputCsvFileName = paramData.DataValue("inputCsvFileName");




					if (!paramData.Exists("cellRangeInfos"))
					{
						resultData.AddData("8", "resultCode");
						resultData.AddData("セル情報を指定してください。パラメーター: cellRangeInfos", "message");
						return resultData;
					}
					string cellRangeInfosString = paramData.DataValue("cellRangeInfos");

					CellRangeRowDirectionInfoList cellRangeInfoList = null;

					try
					{
						cellRangeInfoList = new CellRangeRowDirectionInfoList(cellRangeInfosString);
					}
					catch (Exception e)
					{
						resultData.AddData("9", "resultCode");
						resultData.AddData(e.Message, "message");
						return resultData;
					}

					// A lone one-cell range is widened in place to open-ended, so the CSV grid
					// decides how far data extends from that cell.
					if (cellRangeInfoList.Count() == 1)
					{
						var cellRangeInfoColumn = cellRangeInfoList.ElementAt(0);

						if (cellRangeInfoColumn.Count() == 1)
						{
							var cellRangeInfo = cellRangeInfoColumn[0];

							if (cellRangeInfo.From.RowIndex == cellRangeInfo.To.RowIndex && cellRangeInfo.From.ColumnIndex == cellRangeInfo.To.ColumnIndex)
							{
								cellRangeInfo.To.RowIndex    = Int32.MaxValue;
								cellRangeInfo.To.ColumnIndex = Int32.MaxValue;
							}
						}
					}


					// Number of leading CSV lines to skip. A startLine n of 1 or more skips n - 1
					// lines.
					int startLine = 0;

					if (paramData.Exists("startLine") && paramData.DataType("startLine") == BelvoRo.Data.DataClass.eDataType.DATA)
					{
						var startLineStr = paramData.DataValue("startLine");

						if (Int32.TryParse(startLineStr, out startLine) && 0 < startLine)
						{
							startLine--;
						}
						else
						{
							resultData.AddData("11", "resultCode");
							resultData.AddData("読み込み開始行は1以上の整数を指定してください。 startLine: " + startLineStr, "message");
							return resultData;
						}
					}


					Encoding inputCsvFileEncoding = null;

					if (paramData.Exists("inputCsvFileEncoding") && paramData.DataType("inputCsvFileEncoding") == BelvoRo.Data.DataClass.eDataType.DATA)
					{
						var encoding = paramData.DataValue("inputCsvFileEncoding");
						var encLower = encoding.ToLower();

						// 自動 or auto (any case) means the encoding is detected from the file, as
						// when no encoding is given. Detection falls back to Encoding.Default.
						if (!(encLower == "自動" || encLower == "auto"))
						{
							try
							{
								inputCsvFileEncoding = BelvoRo.Text.Encoding.GetEncoding(encoding);
							}
							catch
							{
								resultData.AddData("8", "resultCode");
								resultData.AddData("入力エンコーディングは 自動, UTF-8, SJIS の何れかを指定してください。 inputEncoding: " + encoding, "message");
								return resultData;
							}
						}
					}

					if(inputCsvFileEncoding == null)
					{
						inputCsvFileEncoding = BelvoRo.Text.Ude.DetectEncoding(inputCsvFileName) ?? Encoding.Default;
					}



					var sheetDataCache = new List<List<string>>();

					// The whole CSV is read into memory first, one list of fields per line. The
					// postfix decrement compares before subtracting, so with startLine 2 the first
					// two lines are skipped and the third is kept.
					using (var csvReader = new Library.IO.SvReader(inputCsvFileName, inputCsvFileEncoding))
					{
						while (!csvReader.EndOfStream)
						{
							var line = csvReader.ReadLine();
							if (0 < startLine--) continue;
							sheetDataCache.Add(line.ToList());
						}
					}


					var worksheetUpdated = false;

					foreach (var sheetName_ in targetSheetNameList)
					{
						var worksheet        = targetSheetInfoDict[sheetName_].Worksheet;
						var sheetData        = new OpenXmlFile.SheetDataCache(Vessel.GetSheetData(worksheet));
						var thisSheetUpdated = false;

						// ActualCellInfos receives the CSV grid, and each cell yielded at (row,
						// col) takes field [row][col]. The cancel flag is polled once per row.
						foreach (var (rowIndex, cellInfos) in Library.Standard.Enumerate(cellRangeInfoList.ActualCellInfos(sheetDataCache), 0))
						{
							ThrowIfCanceled();
							foreach (var (colIndex, cellInfo) in Library.Standard.Enumerate(cellInfos, 0))
							{
								if (cellInfo != null)
								{
									openXmlFile.SetValueByPerformingVariousOperations(sheetData, cellInfo.RowIndex, cellInfo.ColumnIndex, sheetDataCache[rowIndex][colIndex]);

									if (!thisSheetUpdated)
									{
										thisSheetUpdated = true;
									}
								}
							}
						}

						if (thisSheetUpdated)
						{
							openXmlFile.UpdateDimensionRef(worksheet);

							if (!worksheetUpdated)
							{
								worksheetUpdated = true;
							}
						}
					}


					if (worksheetUpdated)
					{
						openXmlFile.UpdateWorksheet = true;
					}
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Shifts rows down on existing sheets to open a gap of insertionRowCount rows at the
		/// 1-based insertionRowNo. Each moved cell's reference is rewritten as well.
		/// </summary>
		private static BelvoRo.Data.DataClass InsertRows(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				var npoiFile	= (NpoiFile)null;
				var openXmlFile	= (OpenXmlFile)null;

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				npoiFile = excelFile.NpoiFile;
				openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して値を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetInfoDict	= new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList		= new List<string>();
				var targetSheetNameList	= new List<string>();

				if (npoiFile != null)
				{
					npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}
				else
				{
					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}


				if (!paramData.Exists("insertionRowNo"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("行を挿入する行番号を指定してください。パラメーター: insertionRowNo", "message");
					return resultData;
				}
				var insertionRowNoStr = paramData.DataValue("insertionRowNo");
				int insertionRowNo = 0;

				// Both numbers must parse as positive Int32 values.
				if (!Int32.TryParse(insertionRowNoStr, out insertionRowNo) || 0 >= insertionRowNo)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("行を挿入する行番号は1以上の整数を指定してください。 行を挿入する行番号: " + insertionRowNoStr, "message");
					return resultData;
				}


				if (!paramData.Exists("insertionRowCount"))
				{
					resultData.AddData("10", "resultCode");
					resultData.AddData("挿入する行数を指定してください。パラメーター: insertionRowCount", "message");
					return resultData;
				}
				var insertionRowCountStr = paramData.DataValue("insertionRowCount");
				int insertionRowCount = 0;

				if (!Int32.TryParse(insertionRowCountStr, out insertionRowCount) || 0 >= insertionRowCount)
				{
					resultData.AddData("11", "resultCode");
					resultData.AddData("挿入する行数は1以上の整数を指定してください。 挿入する行数: " + insertionRowCountStr, "message");
					return resultData;
				}

				var worksheetUpdated	= false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet = targetSheetInfoDict[sheetName_].Worksheet;
					// Works directly on the raw sheet data elements, without a SheetDataCache.
					var sheetData = Vessel.GetSheetData(worksheet);

					var thisSheetUpdated	= false;

					// Row numbers are 1-based. Rows from insertionRowNo onward are moved.
					// Example: insertionRowNo 3 and count 2 move rows 3, 4 and so on down to 5, 6
					// and so on. The list is copied with ToArray before the rows are changed.
					foreach (var row in sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => insertionRowNo <= r.RowIndex).ToArray())
					{
						foreach (var cell in row.Cast<DocumentFormat.OpenXml.Spreadsheet.Cell>())
						{
							// Each cell reference is shifted by the same row count as its row, so
							// cell references stay consistent with the new RowIndex.
							cell.CellReference = openXmlFile.OffsetCell(cell.CellReference, insertionRowCount, 0);
						}

						row.RowIndex = (uint)(row.RowIndex + insertionRowCount);

						if (!thisSheetUpdated)
						{
							thisSheetUpdated = true;
						}
					}

					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}

				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}

		/// <summary>
		/// Removes deletionRowCount rows starting at the 1-based deletionRowNo on existing sheets.
		/// Rows below the removed block are moved up to close the gap.
		/// </summary>
		private static BelvoRo.Data.DataClass DeleteRows(BelvoRo.Data.DataClass paramData)
		{
			var resultData = new BelvoRo.Data.DataClass();

			try
			{
				if (!paramData.Exists("key") || paramData.DataType("key") != BelvoRo.Data.DataClass.eDataType.DATA)
				{
					resultData.AddData("1", "resultCode");
					resultData.AddData("キーを指定してください。パラメーター: key", "message");
					return resultData;
				}
				string key = paramData.DataValue("key");

				if (!mExcelFiles.ContainsKey(key))
				{
					resultData.AddData("2", "resultCode");
					resultData.AddData("指定されたキーのExcelファイルは見つかりません。キーが間違っている、指定のキーでExcelファイルをオープンしていない、などが考えられます。。キー: " + key, "message");
					return resultData;
				}

				var excelFile = mExcelFiles[key];

				var npoiFile	= (NpoiFile)null;
				var openXmlFile	= (OpenXmlFile)null;

				try
				{
					excelFile.SwitchToOpenXml();
				}
				catch (Exception e)
				{
					resultData.AddData("3", "resultCode");
					resultData.AddData(e.Message, "message");
					return resultData;
				}

				npoiFile = excelFile.NpoiFile;
				openXmlFile = excelFile.OpenXmlFile;

				if (openXmlFile == null)
				{
					resultData.AddData("4", "resultCode");
					resultData.AddData("xlsファイルに対して値を設定する事はできません。Excelファイル名: " + excelFile.FileName, "message");
					return resultData;
				}

				if (!paramData.Exists("sheetName"))
				{
					resultData.AddData("5", "resultCode");
					resultData.AddData("シート名を指定してください。パラメーター: sheetName", "message");
					return resultData;
				}
				string sheetName = paramData.DataValue("sheetName");

				var targetSheetIndexList	= new List<int>();
				var targetSheetInfoDict	= new Dictionary<string, DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var targetSheetIdList		= new List<string>();
				var targetSheetNameList	= new List<string>();

				if (npoiFile != null)
				{
					npoiFile.ParseTargetSheets(sheetName, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}
				else
				{
					openXmlFile.ParseTargetSheets(sheetName, targetSheetInfoDict, targetSheetIndexList, targetSheetNameList, targetSheetIdList);
				}

				if (targetSheetIndexList.Count == 0 && targetSheetIdList.Count == 0)
				{
					resultData.AddData("6", "resultCode");
					resultData.AddData("シートが指定されていません。", "message");
					return resultData;
				}

				if (targetSheetIndexList.Count == 0)
				{
					resultData.AddData("7", "resultCode");
					resultData.AddData("指定されたシートが存在しません。シート名: " + string.Join(", ", targetSheetIdList), "message");
					return resultData;
				}


				if (!paramData.Exists("deletionRowNo"))
				{
					resultData.AddData("8", "resultCode");
					resultData.AddData("削除する行の行番号を指定してください。パラメーター: deletionRowNo", "message");
					return resultData;
				}
				var deletionRowNoStr = paramData.DataValue("deletionRowNo");
				int deletionRowNo = 0;

				// Both numbers must parse as positive Int32 values.
				if (!Int32.TryParse(deletionRowNoStr, out deletionRowNo) || 0 >= deletionRowNo)
				{
					resultData.AddData("9", "resultCode");
					resultData.AddData("削除する行の行番号は1以上の整数を指定してください。 削除する行の行番号: " + deletionRowNoStr, "message");
					return resultData;
				}


				if (!paramData.Exists("deletionRowCount"))
				{
					resultData.AddData("10", "resultCode");
					resultData.AddData("削除する行数を指定してください。パラメーター: deletionRowCount", "message");
					return resultData;
				}
				var deletionRowCountStr = paramData.DataValue("deletionRowCount");
				int deletionRowCount = 0;

				if (!Int32.TryParse(deletionRowCountStr, out deletionRowCount) || 0 >= deletionRowCount)
				{
					resultData.AddData("11", "resultCode");
					resultData.AddData("削除する行数は1以上の整数を指定してください。 削除する行数: " + deletionRowCountStr, "message");
					return resultData;
				}


				var worksheetUpdated	= false;

				foreach (var sheetName_ in targetSheetNameList)
				{
					var worksheet = targetSheetInfoDict[sheetName_].Worksheet;
					var sheetData = Vessel.GetSheetData(worksheet);

					var thisSheetUpdated	= false;

					// The first pass removes rows deletionRowNo through deletionRowNo +
					// deletionRowCount - 1; for row 2 and count 3, rows 2 to 4 are removed.
					// ToArray fixes the set before any removal.
					foreach (var row in sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => deletionRowNo <= r.RowIndex && r.RowIndex <= deletionRowNo + deletionRowCount - 1).ToArray())
					{
						row.Remove();

						if (!thisSheetUpdated)
						{
							thisSheetUpdated = true;
						}
					}

					// The second pass moves every later row up by the count, so in that example
					// row 5 becomes row 2 and row 6 becomes row 3. Cell references move by the
					// same negative offset.
					foreach (var row in sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => deletionRowNo + deletionRowCount <= r.RowIndex && r.RowIndex <= Int32.MaxValue).ToArray())
					{
						foreach (var cell in row.Cast<DocumentFormat.OpenXml.Spreadsheet.Cell>())
						{
							cell.CellReference = openXmlFile.OffsetCell(cell.CellReference, deletionRowCount *-1, 0);
						}

						row.RowIndex = (uint)(row.RowIndex - deletionRowCount);

						if (!thisSheetUpdated)
						{
							thisSheetUpdated = true;
						}
					}

					// A sheet counts as changed if any row was removed or moved. Its dimension is
					// refreshed, and the workbook is then flagged.
					if (thisSheetUpdated)
					{
						openXmlFile.UpdateDimensionRef(worksheet);

						if (!worksheetUpdated)
						{
							worksheetUpdated = true;
						}
					}
				}


				if (worksheetUpdated)
				{
					openXmlFile.UpdateWorksheet = true;
				}


				resultData.AddData("0", "resultCode");
				resultData.AddData("", "message");
			}
			catch (Exception ex)
			{
				try
				{
					var dataSaveLoad	= new BelvoRo.Data.DataSaveLoadClass();
					var errorData		= new BelvoRo.Data.DataClass();

					errorData.AddData("-1"			, "resultCode"	);
					errorData.AddData(ex.Message	, "message"		);
					errorData.AddData(ex.ToString(), "ex"			);

					return errorData;
				}
				catch
				{

				}
			}

			return resultData;
		}
	}
}
