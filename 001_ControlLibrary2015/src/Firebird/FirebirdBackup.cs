/*
 * Backs up a Firebird database to an .fbk file and can zip it, or zips the database file itself
 * when no .fbk is wanted. BackupDatabaseAsync checks the server and runs
 * BackupDatabaseInternalAsync through RunTaskAsync. That method settles the folder and file name,
 * builds an ordered list of ActionTask steps and passes them to RunActionTasks. Its backup step
 * creates a second FirebirdBackup with the same settings, which runs either a local service backup
 * with verbose output or a remote streaming backup into a local file. Progress flows through
 * ProgressValue, OnProgressChanged and AddUCProgress.
 */
#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable IDE0059 // Value assigned to symbol is never used
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable IDE1006 // Naming style
#pragma warning disable CS1591 //IntelliSense comments
#pragma warning disable CS1570 //IntelliSense comments
#pragma warning disable CS0168 //'variable' is declared but never used

using FirebirdSql.Data.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ControlLibrary2015.Extensions.IO;
using ControlLibrary2015.ZIP;
using FirebirdSql.Data.FirebirdClient;
using System.Linq;

namespace ControlLibrary2015.Firebird
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("ControlLibrary2015.Firebird.FirebirdBackup")]
	[Guid("1B293FAB-7EDB-4A59-9844-583514224D01")]
	public class FirebirdBackup : FirebirdBase
	{

		public string BackupFileName { get; set; }
		/// <summary>
		/// Replaces any extension of BackupFileName with .fbk, or .FBK under .NET Core; for example
		/// "db.bak" becomes BackupFolder combined with "db.fbk".
		/// </summary>
		public string BackupFilePath
		{
			get
			{
				return Path.Combine(BackupFolder, Path.GetFileNameWithoutExtension(BackupFileName) + (Functions.IsNetCore() ? ".FBK" : ".fbk"));
			}
		}

		/// <summary>
		/// Uses the same base name as BackupFilePath with .zip, so the archive is written next to
		/// the .fbk.
		/// </summary>
		public string ZipFilePath
		{
			get
			{
				return Path.Combine(BackupFolder, Path.GetFileNameWithoutExtension(BackupFileName) + ".zip");
			}
		}
		public string FileNameInfoText { get; set; }

		public bool CreateZip { get; set; } = true;
		public bool CreateFBK { get; set; } = true;

		/// <summary>
		/// Read by the archive step of the instance that builds the task list; the nested instance
		/// used for the backup step sets it false, but that value is never read there.
		/// </summary>
		internal bool DeleteFbkAfterZip = true;

		/// <summary>
		/// Ordered gbak verbose messages; the index of the first entry found in an output line
		/// becomes the progress value, so the 25 entries give progress from 0 to 24.
		/// </summary>
		List<string> backupLines = new List<string>() { "gbak:readied database",
					"gbak:creating file",
					"gbak:starting transaction",
					"gbak:database",
					"gbak:writing domains",
					"gbak:writing shadow files",
					"gbak:writing character sets",
					"gbak:writing collations",
					"gbak:writing tables",
					"gbak:writing types",
					"gbak:writing filters",
					"gbak:writing id generators",
					"gbak:writing exceptions",
					"gbak:writing functions",
					"gbak:writing stored procedures",
					"gbak:writing packages",
					"gbak:writing triggers",
					"gbak:writing trigger messages",
					"gbak:writing security classes",
					"gbak:writing table constraints",
					"gbak:writing referential constraints",
					"gbak:writing check constraints",
					"gbak:writing SQL roles",
					"gbak:writing names mapping",
					"gbak:closing file"};

		/// <summary>
		/// Classa pentru backup bd firebird
		/// </summary>
		/// <param name="fbServer">Serverul firebird</param>
		/// <param name="databasePath">Adresa bazei de date pentru connection string</param>
		/// <param name="backupFolder">Folder destinatie fisier backup</param>
		/// <param name="fileNameInfoText">Text in plus pentru numele fisierului backup</param>
		public FirebirdBackup(FirebirdServer fbServer, string databasePath, string backupFolder, string fileNameInfoText = null)
		{
			FbServer = fbServer;
			DatabasePath = databasePath;
			BackupFolder = backupFolder;
			FileNameInfoText = fileNameInfoText;
		}


		/// <summary>
		/// Backup local sau remote , in functie serverul din <see cref="FirebirdServer"/>
		/// </summary>
		/// <returns></returns>
		public async Task<TaskResult> BackupDatabaseAsync()
		{
			// A missing server fails at once, before RunTaskAsync starts, so no progress is
			// reported.
			if (FbServer == null)
			{
				return new TaskResult()
				{
					Success = false,
					Message = "Nu ati transmis serverul bazei de date."
				};
			}
			return await RunTaskAsync(() =>
			{
				return BackupDatabaseInternalAsync();
			}, "Salvare baza de date.");
		}

		async Task<TaskResult> BackupDatabaseInternalAsync()
		{
			TaskResult tResult = new TaskResult();

			// With both flags false there would be nothing to produce, so the method stops before
			// touching folders or the server.
			if (!CreateFBK && !CreateZip)
			{
				tResult.Success = false;
				tResult.Message = "Cel putin unul dintre parametrii CreateFBK sau CreateZip trebuie sa fie true.";
				return tResult;
			}

			if (Functions.IsNullOrEmpty(BackupFolder))
			{
				try
				{
					// Default folder is the exe path, then "salv_bd", then the name of the
					// database's parent folder; for example a database in "...\Shop\shop.fdb"
					// gives "<exe>\salv_bd\Shop".
					BackupFolder = IOExtensions.GetFolder(Path.Combine(IOExtensions.GetExePath(), "salv_bd", Path.GetFileName(Path.GetDirectoryName(DatabasePath))));
				}
				catch (Exception ex)
				{
					tResult.Success = false;
					tResult.Message = $"{nameof(BackupDatabaseInternalAsync)}. Eroare creare backup folder: " + BackupFolder + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
					OnProgressChanged(tResult);
					return tResult;
				}
			}
			else
			{
				BackupFolder = IOExtensions.GetFolder(BackupFolder);
			}
			List<ActionTask> taskList = new List<ActionTask>();
			var isRemoteServer = this.FbServer.IsRemoteServer;
			if (Functions.IsNullOrEmpty(BackupFileName))
			{
				// A remote server's DataSource prefixes the name, then date, time and optional
				// info text, such as "srv_dd-MM-yyyy_HH-mm-ss_info.fbk". The name is set once here
				// so every later step derives the same paths.
				BackupFileName = (isRemoteServer ? this.FbServer.DataSource + "_" : "") + DateTime.Now.ToString("dd-MM-yyyy") + "_" + DateTime.Now.ToString("HH-mm-ss") + (!Functions.IsNullOrEmpty(this.FileNameInfoText) ? "_" + this.FileNameInfoText : "") + ".fbk";
			}

			// Server components are checked or installed only for a local Windows server.
			if (!isRemoteServer && !Functions.IsNetCore() && !Functions.IsLinux())
			{
				taskList.Add(new ActionTask("Verificare si instalare componente Firebird", async () =>
				{
					TaskResult t = new TaskResult();

					t = await new FirebirdServerHelper(FbServer).StartOrInstallServerComponents(this);
					if (!t.Success)
					{
						t.Message = "Componentele serverului Firebird " + FbServer.MajorVersion.ToString() + FbServer.MinorVersion.ToString() + " nu au putut fi instalate.";
					}
					return t;
				}));
			}
			// Passed to RunActionTasks; it is true only on the zip-only path, where the database
			// is shut down before its file is archived.
			bool isFileLocked = false;
			if (CreateFBK)
			{

				isFileLocked = false;
				// Bringing the database online comes before the backup step, because gbak reads
				// through the server.
				taskList.Add(new ActionTask("Deschidere baza de date", () =>
				{
					var r = FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);
					return r;

				}));

				taskList.Add(new ActionTask("Backup baza de date" + (isRemoteServer ? " remote" : ""), async () =>
				{
					// The nested instance gets the resolved folder and BackupFileName, so the .fbk
					// it writes is the same path the archive step reads.
					var tr = new FirebirdBackup(FbServer, DatabasePath, BackupFolder, FileNameInfoText);
					tr.ShowProgress = false;
					tr.DeleteFbkAfterZip = false;
					tr.BackupFileName = BackupFileName;

					tr.AssignSmallProgressChanged(this);

					TaskResult backupResult;
					if (!isRemoteServer)
					{
						backupResult = tr.BackupLocalDatabase();
					}
					else
					{
						backupResult = await tr.BackupRemoteDatabaseAsync();
					}
					// A successful backup clears its message, leaving the step title as the
					// visible text.
					if (backupResult.Success)
					{
						backupResult.Message = "";
					}

					return backupResult;
				}));

				if (CreateZip)
				{
					taskList.Add(new ActionTask("Arhivare backup baza de date.", async () =>
					{
						var zipResult = new TaskResult() { Success = true };
						var zip = new ZipFileEx() { ShowProgress = false };
						zip.AssignSmallProgressChanged(this);
						// Archives the .fbk produced by the previous step into ZipFilePath.
						zipResult = await zip.CreateZipInternal(BackupFilePath, ZipFilePath, true);
						// The .fbk is deleted only after a successful zip. A failed delete is
						// reported as progress, but zipResult is still returned, so the step
						// counts as successful.
						if (DeleteFbkAfterZip && zipResult.Success)
						{
							//scriem in lb mesaj si nu asteptam
							var rDelete = new TaskResult() { Success = true };
							rDelete.Message = "Stergere fisiere temporare.";
							OnProgressChanged(rDelete);
							try
							{
								File.Delete(BackupFilePath);
							}
							catch (Exception ex)
							{
								rDelete.Message = "Eroare la stergerea fisierului " + BackupFilePath + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
								OnProgressChanged(rDelete);
							}
						}
						return zipResult;
					}));
				}
			}
			else
			{
				//zip baza de date fara backup
				isFileLocked = true;

				// Zip-only path: the database is taken offline with a full shutdown, its file is
				// archived, and it is then brought back online in that order.
				taskList.Add(new ActionTask("Inchidere baza de date", () =>
				{
					var r = FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full);
					return r;
				}));

				taskList.Add(new ActionTask("Arhivare baza de date.", async () =>
				{
					var zipResult = new TaskResult() { Success = true };
					var zip = new ZipFileEx() { ShowProgress = false };
					zip.AssignSmallProgressChanged(this);
					zipResult = await zip.CreateZipInternal(DatabasePath, ZipFilePath, true);
					return zipResult;
				}));

				taskList.Add(new ActionTask("Deschidere baza de date", () =>
				{
					var r = FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);
					return r;

				}));
			}

			// The combined result of all steps becomes the method's result.
			tResult = await RunActionTasks(taskList, DatabasePath, isFileLocked);
			return tResult;

		}
		/// <summary>
		/// Runs a services backup with verbose output. Each output line is matched against
		/// backupLines to set progress, and the line is copied into tResult.Message and reported.
		/// Success stays true unless Execute throws.
		/// </summary>
		TaskResult BackupLocalDatabase()
		{
			TaskResult tResult = new TaskResult();
			tResult.Success = true;
			MaximumProgress = backupLines.Count - 1;
			AddUCProgress(() =>
			{
				this.UC_Progress.lbl_Info_Title.Text = BackupFilePath;
			});
			var backup = new FbBackup(FbServer.GetConnectionString(this.DatabasePath));
			var backupFile = new FbBackupFile(BackupFilePath);
			backup.BackupFiles.Add(backupFile);
			backup.Verbose = true;
			// Service output event handler
			backup.ServiceOutput += new EventHandler<ServiceOutputEventArgs>((sender, e) =>
			{
				var index = backupLines.FindIndex(a => e.Message.Contains(a));
				if (index >= 0)
				{
					this.ProgressValue = index;

					AddUCProgress(() =>
					{
						this.UC_Progress.lbl_Info_1.Text = e.Message;
					});
				}
				// The closing line is replaced by the backup path, so the last reported message
				// names the produced file.
				if (e.Message.Contains("closing"))
				{
					tResult.Message = this.BackupFilePath;
				}
				else
				{
					tResult.Message = e.Message;
				}
				OnProgressChanged(tResult);
			});
			try
			{
				backup.Execute();
				AddUCProgress(() =>
				{
					this.UC_Progress.progressBarEx1.Value = MaximumProgress;
				});
			}
			catch (Exception ex)
			{
				// This specific service error gets an extra explanatory message; any other
				// exception reports only its own message.
				if (ex.Message == "unrecognized service parameter block")
				{
					tResult.Success = false;
					tResult.Message = "Backup-ul nu a putut fi realizat. Cel mai probabil aveti instalata o versiune de Firebird 2.5.3." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
					OnProgressChanged(tResult);
					return tResult;
				}
				tResult.Success = false;
				tResult.Message = ex.Message;
				OnProgressChanged(tResult);
				return tResult;
			}
			return tResult;
		}
		/// <summary>
		/// Streams a backup from the server into a local file. Progress is the written length
		/// compared with the remote database size, both in kilobytes.
		/// </summary>
		async Task<TaskResult> BackupRemoteDatabaseAsync()
		{
			TaskResult tResult = new TaskResult();

			FbConnection.ClearAllPools();

			long remoteSizeBytes = await Task.Run(() =>
			{
				return (long)(FbServer.GetRemoteDataBaseSizeBytes(DatabasePath));
			});
			// Progress is measured in kilobytes so large databases still fit in an int.
			MaximumProgress = (int)(remoteSizeBytes / 1024);


			AddUCProgress(() =>
			{
				UC_Progress.progressBarEx1.Maximum = MaximumProgress;
			});

			// FileMode.CreateNew throws if the .fbk already exists, and that happens before the
			// try block below.
			using (var file = new FileStreamEx(BackupFilePath, FileMode.CreateNew))
			{


				int linePosition = 0;
				AddUCProgress(() =>
				{
					UC_Progress.txt_Progress.AppendText(Environment.NewLine);
					linePosition = UC_Progress.txt_Progress.Lines.Count() - 1;
				});

				// Formatted once so each write event only formats the written length; commas
				// become dots in both sizes.
				string totalSize = IOExtensions.GetFileSize(remoteSizeBytes).Replace(",", ".");
				FbStreamingBackup backup = new FbStreamingBackup(FbServer.GetConnectionString(this.DatabasePath));
				backup.OutputStream = file;
				long streamLength = 0;

				// Each write to the backup stream sets progress to the current file length, so
				// progress is measured in kilobytes against the remote database size.
				file.StreamWrite += ((sender, e) =>
				{
					// For example, 5,242,880 bytes written gives a progress value of 5120 against
					// a maximum of 10,240 for a 10,485,760-byte database.
					streamLength = (sender as FileStream).Length;
					// The written length uses the same kilobyte unit as the maximum.
					this.ProgressValue = (int)(streamLength / 1024);

					AddUCProgress(() =>
					{
						UC_Progress.lbl_Info_1.Text = IOExtensions.GetFileSize(streamLength).Replace(",", ".") + " / " + totalSize;
					});
					// Each write reports success with an empty message; an exception from Execute
					// later overwrites both.
					tResult.Success = true;
					tResult.Message = "";

					OnProgressChanged(tResult);
				});
				try
				{
					backup.Execute();
					AddUCProgress(() =>
					{
						// The bar is forced to its maximum because the streamed backup length need
						// not equal the database size.
						UC_Progress.progressBarEx1.Value = UC_Progress.progressBarEx1.Maximum;
					});
				}
				catch (Exception ex)
				{
					tResult.Success = false;
					tResult.Message = "Backup path: " + BackupFilePath + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
					OnProgressChanged(tResult);
					return tResult;
				}
			}

			return tResult;
		}
	}
}
