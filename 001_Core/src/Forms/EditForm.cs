/*
 * Binds one record from a dynamic repository to an edit control, lets the user save, delete or
 * cancel, and keeps an undo snapshot of the record's values so that unsaved edits can be rolled
 * back. Callers construct the form, then call LoadFields and SetRepository before showing it,
 * because the Load handler reads _repository. In create mode the record is created and inserted
 * during Load, so cancelling must delete it again. The _close flag tells FormClosing that a button
 * has already settled the outcome, and _change decides whether closing asks to save. After a
 * successful save, GetOid returns the record's OID.
 */
using Core.Controls;
using Core.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Core.Utilities;
using Newtonsoft.Json;
using DataAccess.DAL;
using System.Threading;

namespace Core.Forms
{
	/// <summary>Dialog für Erstellen und Bearbeiten</summary>
	public partial class EditForm : BaseForm
	{
		#region Constructor

		/// <summary>
		/// When false, Save is never called on the repository and no unit of work is handed to it,
		/// so all changes stay in the repository alone.
		/// </summary>
		private readonly bool _dosave = true;

		public EditForm(string windowTitle, bool edit, bool del, Guid oid, bool dosave = true, bool disposeUnitOfWork = true)
		{
			logKonstruktor();
			InitializeComponent();
			// Mono closes a modal form (FormClosing) as soon as a button's DialogResult is set, before
			// the button's Click handler has run; buttonCancel_Click closes the form itself.
			buttonCancel.DialogResult = DialogResult.None;
			Text = windowTitle;
			_oid = oid;
			_edit = edit;
			_del = del;
			_dosave = dosave;
			_disposeUnitOfWork = disposeUnitOfWork;

			// Stylefactory
			StyleFactory.SetWindowStyles(this);
			SuspendLayout();
			SprachFactory.SetControlText(Controls);
			StyleFactory.SetControlStyles(Controls);
			StyleFactory.SetButtonStyles(buttonCancel, StyleFactory.ImageTyp.Cancel, StyleFactory.ImageSize.Normal, 0);
			StyleFactory.SetButtonStyles(buttonDel, StyleFactory.ImageTyp.Del, StyleFactory.ImageSize.Normal, 0);
			StyleFactory.SetButtonStyles(buttonSaveExit, StyleFactory.ImageTyp.Save, StyleFactory.ImageSize.Normal, 0);
			StyleFactory.SetGroupBoxStyles(this, groupBoxConfigEdit, StyleFactory.ImageTyp.Edit, "Daten bearbeiten", StyleFactory.ImageSize.Normal, 0);
			ResumeLayout();
			// Load hides the button again in create mode, so delete is visible only when both del
			// and edit are true.
			if (!_del) buttonDel.Visible = false;
		}

		#endregion

		#region Accessors

		private List<IDataField> _fields = new List<IDataField>();

		private dynamic _repository;

		private dynamic _entity;
		/// <summary>
		/// Maps names to values, taken right after the entity is bound; SetUndoList writes it back
		/// on cancel or when the form is closed without saving.
		/// </summary>
		private Dictionary<string, object> _undodata;

		/// <summary>
		/// Set just before a button calls Close, so FormClosing skips its prompt and restore.
		/// </summary>
		private bool _close;

		/// <summary>
		/// Set by any DataChanged event and by save and delete; decides whether closing asks to
		/// save.
		/// </summary>
		private bool _change;

		private readonly bool _edit;

		private readonly bool _del;

		private Guid _oid;

		/// <summary>Text wird im Zuge des Globale Anpassungen-Konzept fixiert!</summary>
		public sealed override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		#endregion

		#region AddControl

		/// <summary>
		/// Keeps the list and passes the same instance to the edit control.
		/// </summary>
		public void LoadFields(List<IDataField> fields)
		{
			_fields = fields;
			editControl.LoadFields(_fields);
		}

		#endregion

		#region EditForm

		/// <summary>
		/// Must run before the form loads. The form's unit of work is passed on only when saving is
		/// enabled.
		/// </summary>
		public void SetRepository(dynamic repository)
		{
			_repository = repository;

			if (_dosave)
				((dynamic)_repository).SetUnitOfWork(_unitOfWork);
		}

		public void SetGroupBoxIcon(StyleFactory.ImageTyp icon)
		{
			StyleFactory.SetGroupBoxStyles(this, groupBoxConfigEdit, icon, "Daten bearbeiten", StyleFactory.ImageSize.Normal, 0);
		}

		#endregion

		#region Event-Handler

		/// <summary>
		/// After a save this is the saved record's OID, including one generated for a new record.
		/// </summary>
		public Guid GetOid()
		{
			return _oid;
		}

		private void EditForm_Load(object sender, EventArgs e)
		{
			logLoad();
			if (!_edit) buttonDel.Visible = false;
			_initDisplay();
			editControl.Select();
		}

		/// <summary>Initialisierung des Dialoges</summary>
		private void _initDisplay()
		{
			if (_edit)
			{
				// Vorhandenen Datensatz mit OID suchen
				_entity = _repository.GetByID(_oid);
				editControl.Data = _entity;
				_undodata = _repository.GetUndoList(_entity);
			}
			else
			{
				// Neuer Datensatz erstellen
				_entity = _repository.Create();
				// Neuer Datensatz zum Repository hinzufügen.
				_repository.Insert(_entity);
				// The new record is inserted, and saved when _dosave is true, before the user
				// edits anything; buttonCancel removes it again.
				if (_dosave)
					_repository.Save();

				editControl.Data = _entity;
				_undodata = _repository.GetUndoList(_entity);
			}
		}

		/// <summary>Handler welcher aufgerufen wird, wenn der Dialog geschlossen wird</summary>
		private void EditForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Reached when the form is closed without a button, for example from the title bar;
			// Escape maps to buttonCancel, which sets _close first.
			if (!_close)
			{
				if (_change)
				{
					DialogResult res = PrimeMsgBox.Show("Möchten Sie die Daten speichern?",
												"Speichern",
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Question);
					if (DialogResult.Yes == res)
					{
						// Yes runs the normal save path, which validates and stores the record.
						buttonSaveExit_Click(this, null);
						if (!_close)
							e.Cancel = true;
					}
					else
					{
						// No restores the snapshot, so edits already written into the entity are
						// discarded.
						_repository.SetUndoList(_entity, _undodata);
					}
				}
				else
				{
					_repository.SetUndoList(_entity, _undodata);
				}
				// Unless saved or kept open, a new record goes again, as with buttonCancel.
				if (!_close && !e.Cancel && !_edit)
				{
					_repository.Delete(_entity);
					if (_dosave)
						_repository.Save();
				}
			}
		}

		private void EditForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			logClosed();
		}


		/// <summary>
		/// Es wurden Änderungen in der Maske vorgenommen (von mehreren Controls)
		/// </summary>
		private void editControl_DataChanged(object sender, EventArgs e)
		{
			_change = true;

			// Reloads after every change so that values depending on other fields are shown again.
			editControl.ReloadData();
		}

		/// <summary>
		/// Handler wird aufgerufen wenn die Grösse des Dialoges verändert wird.
		/// </summary>
		private void EditForm_SizeChanged(object sender, EventArgs e)
		{
			//// GroupBox neu aufbauen
			StyleFactory.SetGroupBoxStylesResize(this, groupBoxConfigEdit, 0);
		}

		/// <summary>Löschen des Datensatzes bei einem neuen Datensatz</summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Create mode deletes the record inserted at load; edit mode only restores the
			// snapshot.
			if (!_edit)
			{
				dynamic r = editControl.Data;
				_repository.Delete(r);

				if (_dosave)
					_repository.Save();
			}
			else
			{
				_repository.SetUndoList(_entity, _undodata);
			}
			_close = true;
			Close();
		}

		/// <summary>Validierung und Speichern bzw. Einfügen des Datensatzes</summary>
		private void buttonSaveExit_Click(object sender, EventArgs e)
		{
			try
			{
				// Validierung der Pflichtfelder
				bool fieldsValidated = editControl.ValidateFields(true);

				if (fieldsValidated)
				{
					_change = true;
					dynamic r = editControl.Data;
					// Bearbeiteten Datensatz
					if (_edit)
					{
						_repository.Update(r);
						if (_dosave)
							_repository.Save();
					}
					// Neuen Datensatz zum Repository hinzufügen.
					else
					{
						// A new entity without an OID gets a fresh one, e.g. Guid.Empty becomes a
						// new Guid before Update and Save.
						if (r.OID == Guid.Empty)
						{
							r.OID = Guid.NewGuid();
						}

						_repository.Update(r);
						if (_dosave)
							_repository.Save();
					}
					// Read afterwards by callers through GetOid.
					_oid = r.OID;
					// Dialog mit Erfolg schliessen.
					_close = true;
					Close();
				}
			}
			catch (Exception ex)
			{
				using (var exceptionForm = new ExceptionForm(ex, "beim Speichern", "", false)) exceptionForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Bevor der Löschen-Button abgeschickt wird, muss die Bestätigung eingeholt sein.
		/// </summary>
		private void buttonDel_Click(object sender, EventArgs e)
		{
			lock (this)
			{
				try
				{
					if (PrimeMsgBox.Show("Wollen Sie wirklich löschen?",
												"Löschen",
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Question) == DialogResult.Yes)
					{
						{
							_change = true;
							// Deletes by the OID given to the constructor, so this path serves
							// only existing records.
							_repository.Delete(_oid);

							if (_dosave)
								_repository.Save();
						}

						// Dialog mit Erfolg schliessen.
						_close = true;
						Close();
					}
				}
				catch (Exception ex)
				{
					using (var exceptionForm = new ExceptionForm(ex, "beim Löschen", "", false)) exceptionForm.ShowDialog(this);
				}
			}
		}

		#endregion

		#region Form

		private void EditForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is true, so these keys reach the form before the focused control; the
			// checks are independent ifs, each handling one key.
			if (e.KeyCode == Keys.F2)
			{
				// in die Zwischenablage kopieren
				editControl.CopyToClipboard();
			}

			if (e.KeyCode == Keys.F3)
			{
				// in die Zwischenablage kopieren
				editControl.CopyToClipboardUrl();
			}

			if (e.KeyCode == Keys.F4)
			{
				// aus die Zwischenablage (Link) importieren
				editControl.ImportClipboard();
			}

			if (e.KeyCode == Keys.F5)
			{
				// aus CSV importieren
				editControl.ImportFromCsv(";");
			}

			if (e.KeyCode == Keys.F9)
			{
				// Anschrift in die Notiz kopieren
				editControl.SetAnschriftToNotiz();
			}

			if (e.KeyCode == Keys.F12)
			{
				// Develop
				if (Text == "Empfänger erstellen")
				{
					_setDemo("Anrede", "Herr");
					_setDemo("Vorname", "Hans");
					_setDemo("Name", "Muster");
					_setDemo("Adresse", "Hauptstrasse 55");
					_setDemo("Plz", "8000");
					_setDemo("Ort", "Zürich");
					_setDemo("Land", "Schweiz");
					_setDemo("Telefon", "044 123 34 54");
					_setDemo("Email", "hans@muster.example");
				}

				if (Text == "Stammartikel erstellen")
				{
					_setDemo("Name", "Produkt A");
					_setDemo("Menge", "1");
					_setDemo("Einheit_OID", "Stk.");
					_setDemo("Preis", "99");
				}
			}
		}

		private void _setDemo(string name, string value)
		{
			// Looks up a control named by a type prefix plus the field name and sets the value on
			// every prefix that exists. After each value it pauses 600 ms and processes pending
			// messages, so each entry is painted before the next; nine fields take at least 5.4 s.
			if (editControl.Controls["combobox" + name] != null)
			{
				editControl.Controls["combobox" + name].Text = value;
				Thread.Sleep(600);
				Application.DoEvents();
			}
			if (editControl.Controls["textbox" + name] != null)
			{
				editControl.Controls["textbox" + name].Text = value;
				Thread.Sleep(600);
				Application.DoEvents();
			}
			if (editControl.Controls["decimaltextbox" + name] != null)
			{
				editControl.Controls["decimaltextbox" + name].Text = value;
				Thread.Sleep(600);
				Application.DoEvents();
			}
			if (editControl.Controls["integertextbox" + name] != null)
			{
				editControl.Controls["integertextbox" + name].Text = value;
				Thread.Sleep(600);
				Application.DoEvents();
			}
		}
		#endregion
	}
}
