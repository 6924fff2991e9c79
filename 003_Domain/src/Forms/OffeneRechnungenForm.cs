/*
 * Shows the current user's invoices whose status code is in a fixed set, newest first, in a list
 * with total rows, and prints that list on request. All loading happens once in the Load handler:
 * window position, styling and translated texts first, then the list's columns, the query, the
 * total rows and finally the data. The window position is saved again when the form closes.
 */
namespace Domain.Forms {
  #region

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using AutoMapper.QueryableExtensions;
  using Core.Controls;
  using Core.Fields;
  using Core.Forms;
  using Core.Utilities;
  using DataAccess.DAL;
  using DataAccess.Models;

  #endregion

  public class OffeneRechnungenForm : BaseForm {
    #region constructors and destructors

    public OffeneRechnungenForm() {
      logKonstruktor();
      InitializeComponent();
    }

    #endregion	

    #region methods

    private void OffeneRechnungenForm_Load(Object sender, EventArgs e) {
      logLoad();
      loadWindowsPos();
      StyleFactory.SetWindowColor(this);			
			SuspendLayout();
			SprachFactory.SetControlText(Controls);
			StyleFactory.SetControlStyles(Controls);
			StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Rot, StyleFactory.ImageSize.Small);
			StyleFactory.SetButtonStyles(buttonPrint, StyleFactory.ImageTyp.Gruen, StyleFactory.ImageSize.Small);
      ResumeLayout();
      var fieldDictonary = FieldFactory.GetFieldList(FieldFactory.FieldList.BelegView);
      listControlRechnungen.LoadFields(fieldDictonary, false);
      // Only invoices whose status Code is in this array are listed; rows without a status are
      // excluded before Contains is checked.
      var allowCodes = new[] { 100, 400, 500, 600, 700, 800, 1100 };
      // ToList runs the query once, here; ProjectTo maps each Rechnung to the DTO inside the
      // query, and the list is not reloaded while the form stays open. Filtering on
      // UnitOfWork.UserView limits rows to the current user's view.
      var query = _unitOfWork.Context.Set<Rechnung>().Where(r => r.UserView == UnitOfWork.UserView && r.RechnungStatus != null && allowCodes.Contains(r.RechnungStatus.Code)).OrderByDescending(x => x.Datum).ProjectTo<DataAccess.DTO.RechnungOffenePostenDTO>().ToList();
      // Keys must match property names of the DTO columns loaded above; each named column gets a
      // value in the row labelled Total, formatted as Decimal2.
      var summeryDictionary = new Dictionary<string, ListControl.SummeryType>();
      summeryDictionary.Add("Betrag", ListControl.SummeryType.Decimal2);
      summeryDictionary.Add("OffenerBetrag", ListControl.SummeryType.Decimal2);
      summeryDictionary.Add("FaelligerBetrag", ListControl.SummeryType.Decimal2);
      listControlRechnungen.AddSummerys("Total", summeryDictionary);
			// Data is assigned last, after the columns and total rows are configured.
			listControlRechnungen.Data = query;
    }

    private void OffeneRechnungenForm_FormClosed(Object sender, System.Windows.Forms.FormClosedEventArgs e) {
      saveWindowPos();
      logClosed();
    }

    private void buttonClose_Click(System.Object sender, System.EventArgs e) {
      Close();
    }

    private void buttonPrint_Click(object sender, EventArgs e) {
      listControlRechnungen.Print(SprachFactory.Get("Offene Rechnungen"), true);
    }

    #endregion methods

    #region dispose & init

		private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.GroupBox groupBoxOffeneRechnungen;
    private Core.Controls.ListControl listControlRechnungen;
    private System.Windows.Forms.Button buttonPrint;

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      buttonClose = new System.Windows.Forms.Button();
      groupBoxOffeneRechnungen = new System.Windows.Forms.GroupBox();
      listControlRechnungen = new Core.Controls.ListControl();
      buttonPrint = new System.Windows.Forms.Button();
      groupBoxOffeneRechnungen.SuspendLayout();
      SuspendLayout();
      // 
      // buttonClose
      // 
      buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      buttonClose.Location = new System.Drawing.Point(963, 516);
      buttonClose.Name = "buttonClose";
      buttonClose.Size = new System.Drawing.Size(127, 41);
      buttonClose.TabIndex = 15;
      buttonClose.Text = "Schliessen";
      buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      buttonClose.UseVisualStyleBackColor = true;
      buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // groupBoxOffeneRechnungen
      // 
      groupBoxOffeneRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      groupBoxOffeneRechnungen.Controls.Add(listControlRechnungen);
      groupBoxOffeneRechnungen.Location = new System.Drawing.Point(12, 7);
      groupBoxOffeneRechnungen.Name = "groupBoxOffeneRechnungen";
      groupBoxOffeneRechnungen.Size = new System.Drawing.Size(1078, 500);
      groupBoxOffeneRechnungen.TabIndex = 16;
      groupBoxOffeneRechnungen.TabStop = false;
      // 
      // listControlRechnungen
      // 
      listControlRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      listControlRechnungen.AutoScroll = true;
      listControlRechnungen.Data = null;
      listControlRechnungen.Location = new System.Drawing.Point(17, 29);
      listControlRechnungen.Name = "listControlRechnungen";
      listControlRechnungen.Size = new System.Drawing.Size(1034, 451);
      listControlRechnungen.TabIndex = 0;
      // 
      // buttonPrint
      // 
      buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      buttonPrint.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      buttonPrint.Location = new System.Drawing.Point(830, 516);
      buttonPrint.Name = "buttonPrint";
      buttonPrint.Size = new System.Drawing.Size(127, 41);
      buttonPrint.TabIndex = 17;
      buttonPrint.Text = "Drucken";
      buttonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      buttonPrint.UseVisualStyleBackColor = true;
      buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
      // 
      // OffeneRechnungenForm
      // 
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      CancelButton = buttonClose;
      ClientSize = new System.Drawing.Size(1103, 566);
      Controls.Add(buttonPrint);
      Controls.Add(groupBoxOffeneRechnungen);
      Controls.Add(buttonClose);
      Name = "OffeneRechnungenForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Offene Rechnungen";
      FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OffeneRechnungenForm_FormClosed);
      Load += new System.EventHandler(this.OffeneRechnungenForm_Load);
      groupBoxOffeneRechnungen.ResumeLayout(false);
      ResumeLayout(false);

    }

    #endregion dispose & init
  }
}
