/*
 * Supplies the custom cursors used by chart interactions as lazily created static instances. Each
 * one is loaded from an embedded .cur resource of the control's assembly on first access and
 * cached until DestroyCursors disposes and clears it, after which the next access loads a fresh
 * copy. Separately, a file-based path writes a resource to a temporary file and loads it with the
 * Win32 LoadCursorFromFile call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGantt.GanttCursors {
	public class GanttControlCursors {
		static Cursor move;
		static Cursor progress;
		static Cursor resize;
		static Cursor createDependency;
		static Cursor removeDependency;
		[DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern IntPtr LoadCursorFromFile(string fileName);
		/// <summary>
		/// The resource name is built from a fixed prefix, the cursor name and ".cur", so "Move"
		/// maps to the Cursors.Move.cur resource.
		/// </summary>
		static Cursor LoadCursorFromResources(string cursorName) {
			return ResourceImageHelper.CreateCursorFromResources("DevExpress.XtraGantt.Cursors." + cursorName + ".cur", typeof(GanttControl).Assembly);		   
		}
		/// <summary>
		/// Loads the cursor from a temporary copy of the resource; the copy is deleted in finally
		/// whether or not loading succeeds, and a zero handle throws with the last Win32 error,
		/// which SetLastError makes available.
		/// </summary>
		[SecuritySafeCritical]
		static Cursor LoadCursor(string fileName) {
			IntPtr cursorHandle = IntPtr.Zero;
			string cursorFileName = GetCursorTempFileName(fileName);
			try {
				cursorHandle = LoadCursorFromFile(cursorFileName);
				if(cursorHandle == IntPtr.Zero)
					throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
			} finally {
				File.Delete(cursorFileName);
			}
			return new Cursor(cursorHandle); 
		}
		/// <summary>
		/// Creates the file in the temp folder, overwriting any existing one; on an IOException it
		/// retries under the user's local app data folder, then copies the resource stream into it.
		/// </summary>
		static string GetCursorTempFileName(string fileName) {
			string tempFileName = Path.Combine(Path.GetTempPath(), fileName);
			FileStream fileStream;
			try {
				fileStream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.None);
			} catch(IOException) {
				tempFileName = Path.Combine(Application.LocalUserAppDataPath, fileName);
				fileStream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.None);
			}
			using(Stream stream = GetCursorStream(fileName)) {
				stream.CopyTo(fileStream);
				fileStream.Dispose();
			}
			return tempFileName;
		}
		static Stream GetCursorStream(string cursorName) {
			return typeof(GanttControl).Assembly.GetManifestResourceStream("DevExpress.XtraGantt.Cursors." + cursorName + ".cur");
		}
		/// <summary>
		/// The first access loads the cursor and later accesses return the same instance until
		/// DestroyCursors runs.
		/// </summary>
		public static Cursor Move {
			get {
				if(move == null) {
					move = LoadCursorFromResources("Move");
				}
				return move;
			} 
		}
		public static Cursor Progress {
			get {
				if(progress == null) {
					progress = LoadCursorFromResources("Progress"); 
				}
				return progress;
			}
			
		}
		public static Cursor Resize {
			get {
				if(resize == null) {
					resize = LoadCursorFromResources("Resize"); 
				}
				return resize;
			}
			
		}
	   
		public static Cursor CreateDependency {
			get {
				if(createDependency == null) {
					createDependency = LoadCursorFromResources("CreateDependency"); 
				}
				return createDependency;
			}
			
		}
		public static Cursor RemoveDependency {
			get {
				if(removeDependency == null) {
					removeDependency = LoadCursorFromResources("RemoveDependency"); 
				}
				return removeDependency;
			}
			
		}
		/// <summary>
		/// Disposes each cached cursor and nulls its field, so the getters reload it on next use.
		/// </summary>
		public static void DestroyCursors() {
			if(move != null) {
				move.Dispose();
				move = null;
			}
			if(progress != null) {
				progress.Dispose();
				progress = null;
			}
			if(resize != null) {
				resize.Dispose();
				resize = null;
			}
			if(createDependency != null) {
				 createDependency.Dispose();
				 createDependency = null;
			}
			if(removeDependency != null) {
				removeDependency.Dispose();
				removeDependency = null;
			}
		}
	}
}
