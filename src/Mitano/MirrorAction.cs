/*
 * A queued step that copies one source file into a mirror, stored as XML attributes so a pending
 * queue can be saved and reloaded. Execute runs its work at most once, because Done is set in the
 * finally block even when the step is skipped or fails. Mirror supplies the ignore rules, the
 * destination path and the settings, and ActionHandler does the file work. DVD VOB parts are
 * joined into one file, JPEG files can be rotated or resized, and renamed files move their old
 * copy first.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Mitano.Model;
using System.Drawing;
using System.IO;

namespace Mitano {
	public class MirrorAction {
		[XmlAttribute]
		public string Source { get; set; }
		[DefaultValue(""), XmlAttribute]
		public string RenamedFrom { get; set; }
		[DefaultValue(false), XmlAttribute]
		public bool Done { get; set; }

		/**************************************************************************/
		public MirrorAction() { }
		/**************************************************************************/
		public MirrorAction(string Source, string RenamedFrom)
			: this() {
			this.Source = Source;
			this.RenamedFrom = RenamedFrom;
		}
		/**************************************************************************/
		public void RenamedTo(string Name) {
			if(String.IsNullOrEmpty(RenamedFrom))
				RenamedFrom = Source;
			Source = Name;
		}
		/**************************************************************************/
		public void Execute(Mirror Mirror, ActionHandler Handler) {
			// A step that has already been run is not repeated, and when the mirror cannot copy,
			// the step stays pending because Done is not set.
			if(Done) return;
			if(!Mirror.CanCopy) return;
			try {
				if(Mirror.ShouldIgnore(Source).Category != IgnoreReason.None) return;
				string dest = Mirror.GetDestination(Source);
				// Only part VTS_01_1 triggers the join of every VTS_01_ part in its folder; the
				// other parts are just counted as done. Removing the segment turns
				// ...\Movie\VIDEO_TS\VTS_01_1.VOB into ...\Movie.VOB.
				if(isVob(Source)) {
					if(Path.GetFileName(Source).Equals("VTS_01_1.VOB", StringComparison.InvariantCultureIgnoreCase)) {
						dest = dest.Replace("\\VIDEO_TS\\VTS_01_1".Replace('\\', Path.DirectorySeparatorChar), "");
						Handler.CreateFolder(Path.GetDirectoryName(dest));
						Handler.Join(Directory.GetFiles(Path.GetDirectoryName(Source), "VTS_01_*.VOB", SearchOption.TopDirectoryOnly), dest);
					}
					Mirror.CopyDone();
					return;
				}

				Handler.CreateFolder(Path.GetDirectoryName(dest));

				// move an existing copy under the previous name to the new name, unless a copy
				// already stands under the new name; the copy below then brings it up to date
				if(!String.IsNullOrEmpty(RenamedFrom)) {
					string destName = Mirror.GetDestination(RenamedFrom);
					if(File.Exists(destName) && !File.Exists(dest))
						Handler.Move(destName, dest);
				}

				if(isJpeg(Source)) {
					// A JPEG goes through the image path only when rotation or resizing is
					// requested; otherwise it gets a plain copy. Disposing the image releases the
					// source file.
					if(Mirror.RotateAsPerExif || Mirror.ResizeWidth > 0) {
						using(Image image = Image.FromFile(Source))
							Handler.Copy(image, Mirror.RotateAsPerExif, Mirror.ResizeWidth, dest);
						Mirror.CopyDone();
						return;
					}
				}
				Handler.Copy(Source, dest);
				Mirror.CopyDone();
			}
			finally { this.Done = true; }
		}
		/**************************************************************************/
		bool isVob(string Filename) {
			return
				Path.GetExtension(Filename).Equals(".vob", StringComparison.InvariantCultureIgnoreCase) &&
				Path.GetFileName(Filename).StartsWith("vts_01_", StringComparison.InvariantCultureIgnoreCase);
		}
		/**************************************************************************/
		bool isJpeg(string Filename) {
			string ext = Path.GetExtension(Filename);
			return
				ext.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase) ||
				ext.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
