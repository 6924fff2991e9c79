#if TEST
#region Usings

using Core.Controls;
using Core.Document;
using Core.ESR;
using static Core.ESR.SwissQrCode;
using Core.Fields;
using Core.IO;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static Core.ESR.EsrFactory;
using Offerte = DataAccess.Models.Offerte;
using PdfFactory = Core.Document.PdfFactory;
using SqlFactory = Core.Utilities.SqlFactory;

#endregion Usings

namespace Core.Forms
{
    public class DevForm : BaseForm
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Button buttonExit;
        private Button buttonExceptionH;
        private Button buttonExceptionUH;
        private Button buttonInsDemoData;
        private Button buttonViewLog;
        private Button buttonEsrPdf;
        private Button buttonEsrBankTest;
        private Button buttonDelDB;
        private Button buttonExitApp;
        private Button buttonInsertPrimeConfigs;
        private Button buttonOpenDir;
        private Button buttonOpenMail;
        private TextBox textBoxCrypt;
        private Button buttonCrypt;
        private Button buttonDecrypt;
        private Button buttonTestCloudStorage;
        private Button buttonConfigLocal;
        private Label labelDB;
        private Button buttonConfigCloud;
        private Button buttonExceptionEntityUpdate;
        private Button buttonSqlImport;
        private Button buttonSql;
        private Button buttonSqlError;
        private Button buttonRemoveAdminMenues;
        private NumericUpDown numericUpDownSqlError;
        private Button buttonSqlRestore;
        private Button buttonMsgBox;
        private Button buttonFtpTest;
        private Label labelHandels1;
        private Label labelHandels2;
        private Button buttonSetUserField;
        private Button buttonDelRech;
        private Button buttonDelOfferte;
        private Button buttonDelKontakte;
        private Button buttonDelArtikel;
        private Button buttonDelDokumente;
        private PrimeBrowserFileControl primeBrowserFileControl;
        private Button buttonClearDB;
        private Button buttonZefixApi;
        private Button buttonQrAdressCheck;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonExit = new Button();
            this.buttonExceptionH = new Button();
            this.buttonExceptionUH = new Button();
            this.buttonInsDemoData = new Button();
            this.buttonViewLog = new Button();
            this.buttonEsrPdf = new Button();
            this.buttonEsrBankTest = new Button();
            this.buttonDelDB = new Button();
            this.buttonExitApp = new Button();
            this.buttonInsertPrimeConfigs = new Button();
            this.buttonOpenDir = new Button();
            this.buttonOpenMail = new Button();
            this.textBoxCrypt = new TextBox();
            this.buttonCrypt = new Button();
            this.buttonDecrypt = new Button();
            this.buttonTestCloudStorage = new Button();
            this.buttonConfigLocal = new Button();
            this.labelDB = new Label();
            this.buttonConfigCloud = new Button();
            this.buttonExceptionEntityUpdate = new Button();
            this.buttonSqlImport = new Button();
            this.buttonSql = new Button();
            this.buttonSqlError = new Button();
            this.buttonRemoveAdminMenues = new Button();
            this.numericUpDownSqlError = new NumericUpDown();
            this.buttonSqlRestore = new Button();
            this.buttonMsgBox = new Button();
            this.buttonFtpTest = new Button();
            this.labelHandels1 = new Label();
            this.labelHandels2 = new Label();
            this.buttonSetUserField = new Button();
            this.buttonDelRech = new Button();
            this.buttonDelOfferte = new Button();
            this.buttonDelKontakte = new Button();
            this.buttonDelArtikel = new Button();
            this.buttonDelDokumente = new Button();
            this.primeBrowserFileControl = new PrimeBrowserFileControl();
            this.buttonClearDB = new Button();
            this.buttonZefixApi = new Button();
            this.buttonQrAdressCheck = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSqlError)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonExit.DialogResult = DialogResult.Cancel;
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExit.Location = new System.Drawing.Point(876, 504);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(127, 41);
            this.buttonExit.TabIndex = 11;
            this.buttonExit.Text = "Schliessen";
            this.buttonExit.TextImageRelation = TextImageRelation.ImageAboveText;
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // buttonExceptionH
            // 
            this.buttonExceptionH.Location = new System.Drawing.Point(46, 44);
            this.buttonExceptionH.Name = "buttonExceptionH";
            this.buttonExceptionH.Size = new System.Drawing.Size(181, 43);
            this.buttonExceptionH.TabIndex = 15;
            this.buttonExceptionH.Text = "Exception Handelt";
            this.buttonExceptionH.UseVisualStyleBackColor = true;
            this.buttonExceptionH.Click += new EventHandler(this.buttonExceptionH_Click);
            // 
            // buttonExceptionUH
            // 
            this.buttonExceptionUH.Location = new System.Drawing.Point(46, 93);
            this.buttonExceptionUH.Name = "buttonExceptionUH";
            this.buttonExceptionUH.Size = new System.Drawing.Size(181, 43);
            this.buttonExceptionUH.TabIndex = 16;
            this.buttonExceptionUH.Text = "Exception Unhandelt";
            this.buttonExceptionUH.UseVisualStyleBackColor = true;
            this.buttonExceptionUH.Click += new EventHandler(this.buttonExceptionUH_Click);
            // 
            // buttonInsDemoData
            // 
            this.buttonInsDemoData.Location = new System.Drawing.Point(46, 162);
            this.buttonInsDemoData.Name = "buttonInsDemoData";
            this.buttonInsDemoData.Size = new System.Drawing.Size(181, 43);
            this.buttonInsDemoData.TabIndex = 17;
            this.buttonInsDemoData.Text = "Insert DemoData";
            this.buttonInsDemoData.UseVisualStyleBackColor = true;
            this.buttonInsDemoData.Click += new EventHandler(this.buttonInsDemoData_Click);
            // 
            // buttonViewLog
            // 
            this.buttonViewLog.Location = new System.Drawing.Point(46, 502);
            this.buttonViewLog.Name = "buttonViewLog";
            this.buttonViewLog.Size = new System.Drawing.Size(181, 43);
            this.buttonViewLog.TabIndex = 18;
            this.buttonViewLog.Text = "View Log";
            this.buttonViewLog.UseVisualStyleBackColor = true;
            this.buttonViewLog.Click += new EventHandler(this.buttonViewLog_Click);
            // 
            // buttonEsrPdf
            // 
            this.buttonEsrPdf.Location = new System.Drawing.Point(46, 221);
            this.buttonEsrPdf.Name = "buttonEsrPdf";
            this.buttonEsrPdf.Size = new System.Drawing.Size(181, 43);
            this.buttonEsrPdf.TabIndex = 19;
            this.buttonEsrPdf.Text = "ESR Full PDF";
            this.buttonEsrPdf.UseVisualStyleBackColor = true;
            this.buttonEsrPdf.Click += new EventHandler(this.buttonEsrFullPdf_Click);
            // 
            // buttonEsrBankTest
            // 
            this.buttonEsrBankTest.Location = new System.Drawing.Point(46, 270);
            this.buttonEsrBankTest.Name = "buttonEsrBankTest";
            this.buttonEsrBankTest.Size = new System.Drawing.Size(181, 43);
            this.buttonEsrBankTest.TabIndex = 20;
            this.buttonEsrBankTest.Text = "ESR Bank Test";
            this.buttonEsrBankTest.UseVisualStyleBackColor = true;
            this.buttonEsrBankTest.Click += new EventHandler(this.buttonEsrBankTest_Click);
            // 
            // buttonDelDB
            // 
            this.buttonDelDB.Location = new System.Drawing.Point(261, 44);
            this.buttonDelDB.Name = "buttonDelDB";
            this.buttonDelDB.Size = new System.Drawing.Size(181, 43);
            this.buttonDelDB.TabIndex = 21;
            this.buttonDelDB.Text = "Del DB";
            this.buttonDelDB.UseVisualStyleBackColor = true;
            this.buttonDelDB.Click += new EventHandler(this.buttonDelDB_Click);
            // 
            // buttonExitApp
            // 
            this.buttonExitApp.Location = new System.Drawing.Point(261, 504);
            this.buttonExitApp.Name = "buttonExitApp";
            this.buttonExitApp.Size = new System.Drawing.Size(181, 43);
            this.buttonExitApp.TabIndex = 22;
            this.buttonExitApp.Text = "Exit App";
            this.buttonExitApp.UseVisualStyleBackColor = true;
            this.buttonExitApp.Click += new EventHandler(this.buttonExitApp_Click);
            // 
            // buttonInsertPrimeConfigs
            // 
            this.buttonInsertPrimeConfigs.Location = new System.Drawing.Point(261, 162);
            this.buttonInsertPrimeConfigs.Name = "buttonInsertPrimeConfigs";
            this.buttonInsertPrimeConfigs.Size = new System.Drawing.Size(181, 43);
            this.buttonInsertPrimeConfigs.TabIndex = 23;
            this.buttonInsertPrimeConfigs.Text = "Insert Prime Configs";
            this.buttonInsertPrimeConfigs.UseVisualStyleBackColor = true;
            this.buttonInsertPrimeConfigs.Click += new EventHandler(this.buttonInsertPrimeConfigs_Click);
            // 
            // buttonOpenDir
            // 
            this.buttonOpenDir.Location = new System.Drawing.Point(46, 453);
            this.buttonOpenDir.Name = "buttonOpenDir";
            this.buttonOpenDir.Size = new System.Drawing.Size(181, 43);
            this.buttonOpenDir.TabIndex = 24;
            this.buttonOpenDir.Text = "Open Dir";
            this.buttonOpenDir.UseVisualStyleBackColor = true;
            this.buttonOpenDir.Click += new EventHandler(this.buttonOpenDir_Click);
            // 
            // buttonOpenMail
            // 
            this.buttonOpenMail.Location = new System.Drawing.Point(46, 329);
            this.buttonOpenMail.Name = "buttonOpenMail";
            this.buttonOpenMail.Size = new System.Drawing.Size(181, 43);
            this.buttonOpenMail.TabIndex = 26;
            this.buttonOpenMail.Text = "Open Mail";
            this.buttonOpenMail.UseVisualStyleBackColor = true;
            this.buttonOpenMail.Click += new EventHandler(this.buttonOpenMail_Click);
            // 
            // textBoxCrypt
            // 
            this.textBoxCrypt.Location = new System.Drawing.Point(656, 44);
            this.textBoxCrypt.Multiline = true;
            this.textBoxCrypt.Name = "textBoxCrypt";
            this.textBoxCrypt.Size = new System.Drawing.Size(347, 161);
            this.textBoxCrypt.TabIndex = 28;
            this.textBoxCrypt.Click += new EventHandler(this.textBoxCrypt_Click);
            // 
            // buttonCrypt
            // 
            this.buttonCrypt.Location = new System.Drawing.Point(656, 211);
            this.buttonCrypt.Name = "buttonCrypt";
            this.buttonCrypt.Size = new System.Drawing.Size(113, 26);
            this.buttonCrypt.TabIndex = 29;
            this.buttonCrypt.Text = "Crypt";
            this.buttonCrypt.UseVisualStyleBackColor = true;
            this.buttonCrypt.Click += new EventHandler(this.buttonCrypt_Click);
            // 
            // buttonDecrypt
            // 
            this.buttonDecrypt.Location = new System.Drawing.Point(775, 211);
            this.buttonDecrypt.Name = "buttonDecrypt";
            this.buttonDecrypt.Size = new System.Drawing.Size(113, 26);
            this.buttonDecrypt.TabIndex = 30;
            this.buttonDecrypt.Text = "Decrypt";
            this.buttonDecrypt.UseVisualStyleBackColor = true;
            this.buttonDecrypt.Click += new EventHandler(this.buttonDecrypt_Click);
            // 
            // buttonTestCloudStorage
            // 
            this.buttonTestCloudStorage.Location = new System.Drawing.Point(261, 93);
            this.buttonTestCloudStorage.Name = "buttonTestCloudStorage";
            this.buttonTestCloudStorage.Size = new System.Drawing.Size(181, 43);
            this.buttonTestCloudStorage.TabIndex = 31;
            this.buttonTestCloudStorage.Text = "Test Cloud Storage";
            this.buttonTestCloudStorage.UseVisualStyleBackColor = true;
            this.buttonTestCloudStorage.Click += new EventHandler(this.buttonTestCloudStorage_Click);
            // 
            // buttonConfigLocal
            // 
            this.buttonConfigLocal.Location = new System.Drawing.Point(261, 221);
            this.buttonConfigLocal.Name = "buttonConfigLocal";
            this.buttonConfigLocal.Size = new System.Drawing.Size(181, 43);
            this.buttonConfigLocal.TabIndex = 32;
            this.buttonConfigLocal.Text = "Config Local";
            this.buttonConfigLocal.UseVisualStyleBackColor = true;
            this.buttonConfigLocal.Click += new EventHandler(this.buttonConfigLocal_Click);
            // 
            // labelDB
            // 
            this.labelDB.AutoSize = true;
            this.labelDB.Location = new System.Drawing.Point(43, 18);
            this.labelDB.Name = "labelDB";
            this.labelDB.Size = new System.Drawing.Size(44, 13);
            this.labelDB.TabIndex = 33;
            this.labelDB.Text = "labelDB";
            // 
            // buttonConfigCloud
            // 
            this.buttonConfigCloud.Location = new System.Drawing.Point(261, 270);
            this.buttonConfigCloud.Name = "buttonConfigCloud";
            this.buttonConfigCloud.Size = new System.Drawing.Size(181, 43);
            this.buttonConfigCloud.TabIndex = 35;
            this.buttonConfigCloud.Text = "Config Cloud";
            this.buttonConfigCloud.UseVisualStyleBackColor = true;
            this.buttonConfigCloud.Click += new EventHandler(this.buttonConfigCloud_Click);
            // 
            // buttonExceptionEntityUpdate
            // 
            this.buttonExceptionEntityUpdate.Location = new System.Drawing.Point(261, 453);
            this.buttonExceptionEntityUpdate.Name = "buttonExceptionEntityUpdate";
            this.buttonExceptionEntityUpdate.Size = new System.Drawing.Size(181, 43);
            this.buttonExceptionEntityUpdate.TabIndex = 36;
            this.buttonExceptionEntityUpdate.Text = "Exception Entity Update";
            this.buttonExceptionEntityUpdate.UseVisualStyleBackColor = true;
            this.buttonExceptionEntityUpdate.Click += new EventHandler(this.buttonExceptionEntityUpdate_Click);
            // 
            // buttonSqlImport
            // 
            this.buttonSqlImport.Location = new System.Drawing.Point(652, 455);
            this.buttonSqlImport.Name = "buttonSqlImport";
            this.buttonSqlImport.Size = new System.Drawing.Size(181, 43);
            this.buttonSqlImport.TabIndex = 39;
            this.buttonSqlImport.Text = "SQL Import";
            this.buttonSqlImport.UseVisualStyleBackColor = true;
            this.buttonSqlImport.Click += new EventHandler(this.buttonSqlImport_Click);
            // 
            // buttonSql
            // 
            this.buttonSql.Location = new System.Drawing.Point(894, 211);
            this.buttonSql.Name = "buttonSql";
            this.buttonSql.Size = new System.Drawing.Size(109, 26);
            this.buttonSql.TabIndex = 40;
            this.buttonSql.Text = "Sql";
            this.buttonSql.UseVisualStyleBackColor = true;
            this.buttonSql.Click += new EventHandler(this.buttonSql_Click);
            // 
            // buttonSqlError
            // 
            this.buttonSqlError.Location = new System.Drawing.Point(46, 378);
            this.buttonSqlError.Name = "buttonSqlError";
            this.buttonSqlError.Size = new System.Drawing.Size(135, 43);
            this.buttonSqlError.TabIndex = 41;
            this.buttonSqlError.Text = "Sql Error";
            this.buttonSqlError.UseVisualStyleBackColor = true;
            this.buttonSqlError.Click += new EventHandler(this.buttonSqlError_Click);
            // 
            // buttonRemoveAdminMenues
            // 
            this.buttonRemoveAdminMenues.Location = new System.Drawing.Point(261, 378);
            this.buttonRemoveAdminMenues.Name = "buttonRemoveAdminMenues";
            this.buttonRemoveAdminMenues.Size = new System.Drawing.Size(181, 43);
            this.buttonRemoveAdminMenues.TabIndex = 42;
            this.buttonRemoveAdminMenues.Text = "Remove Admin Menüs";
            this.buttonRemoveAdminMenues.UseVisualStyleBackColor = true;
            this.buttonRemoveAdminMenues.Click += new EventHandler(this.buttonRemoveAdminMenues_Click);
            // 
            // numericUpDownSqlError
            // 
            this.numericUpDownSqlError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownSqlError.Location = new System.Drawing.Point(186, 386);
            this.numericUpDownSqlError.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericUpDownSqlError.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownSqlError.Name = "numericUpDownSqlError";
            this.numericUpDownSqlError.Size = new System.Drawing.Size(41, 26);
            this.numericUpDownSqlError.TabIndex = 43;
            this.numericUpDownSqlError.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // buttonSqlRestore
            // 
            this.buttonSqlRestore.Location = new System.Drawing.Point(469, 455);
            this.buttonSqlRestore.Name = "buttonSqlRestore";
            this.buttonSqlRestore.Size = new System.Drawing.Size(113, 43);
            this.buttonSqlRestore.TabIndex = 44;
            this.buttonSqlRestore.Text = "SQL Restore";
            this.buttonSqlRestore.UseVisualStyleBackColor = true;
            this.buttonSqlRestore.Click += new EventHandler(this.buttonSqlRestore_Click);
            // 
            // buttonMsgBox
            // 
            this.buttonMsgBox.Location = new System.Drawing.Point(469, 93);
            this.buttonMsgBox.Name = "buttonMsgBox";
            this.buttonMsgBox.Size = new System.Drawing.Size(181, 43);
            this.buttonMsgBox.TabIndex = 45;
            this.buttonMsgBox.Text = "Kontakte Export";
            this.buttonMsgBox.UseVisualStyleBackColor = true;
            this.buttonMsgBox.Click += new EventHandler(this.buttonMsgBox_Click);
            // 
            // buttonFtpTest
            // 
            this.buttonFtpTest.Location = new System.Drawing.Point(469, 162);
            this.buttonFtpTest.Name = "buttonFtpTest";
            this.buttonFtpTest.Size = new System.Drawing.Size(181, 43);
            this.buttonFtpTest.TabIndex = 46;
            this.buttonFtpTest.Text = "Mail Cleaner";
            this.buttonFtpTest.UseVisualStyleBackColor = true;
            this.buttonFtpTest.Click += new EventHandler(this.buttonFtpTest_Click);
            // 
            // labelHandels1
            // 
            this.labelHandels1.AutoSize = true;
            this.labelHandels1.Location = new System.Drawing.Point(876, 465);
            this.labelHandels1.Name = "labelHandels1";
            this.labelHandels1.Size = new System.Drawing.Size(74, 13);
            this.labelHandels1.TabIndex = 47;
            this.labelHandels1.Text = "labelHandels1";
            // 
            // labelHandels2
            // 
            this.labelHandels2.AutoSize = true;
            this.labelHandels2.Location = new System.Drawing.Point(876, 484);
            this.labelHandels2.Name = "labelHandels2";
            this.labelHandels2.Size = new System.Drawing.Size(74, 13);
            this.labelHandels2.TabIndex = 48;
            this.labelHandels2.Text = "labelHandels2";
            // 
            // buttonSetUserField
            // 
            this.buttonSetUserField.Location = new System.Drawing.Point(469, 221);
            this.buttonSetUserField.Name = "buttonSetUserField";
            this.buttonSetUserField.Size = new System.Drawing.Size(181, 43);
            this.buttonSetUserField.TabIndex = 49;
            this.buttonSetUserField.Text = "Set UserFields";
            this.buttonSetUserField.UseVisualStyleBackColor = true;
            this.buttonSetUserField.Click += new EventHandler(this.buttonSetUserField_Click);
            // 
            // buttonDelRech
            // 
            this.buttonDelRech.Location = new System.Drawing.Point(469, 504);
            this.buttonDelRech.Name = "buttonDelRech";
            this.buttonDelRech.Size = new System.Drawing.Size(68, 43);
            this.buttonDelRech.TabIndex = 54;
            this.buttonDelRech.Text = "Del Rech";
            this.buttonDelRech.UseVisualStyleBackColor = true;
            this.buttonDelRech.Click += new EventHandler(this.buttonDelRech_Click);
            // 
            // buttonDelOfferte
            // 
            this.buttonDelOfferte.Location = new System.Drawing.Point(543, 504);
            this.buttonDelOfferte.Name = "buttonDelOfferte";
            this.buttonDelOfferte.Size = new System.Drawing.Size(68, 43);
            this.buttonDelOfferte.TabIndex = 55;
            this.buttonDelOfferte.Text = "Del Offerte";
            this.buttonDelOfferte.UseVisualStyleBackColor = true;
            this.buttonDelOfferte.Click += new EventHandler(this.buttonDelOfferte_Click);
            // 
            // buttonDelKontakte
            // 
            this.buttonDelKontakte.Location = new System.Drawing.Point(617, 504);
            this.buttonDelKontakte.Name = "buttonDelKontakte";
            this.buttonDelKontakte.Size = new System.Drawing.Size(68, 43);
            this.buttonDelKontakte.TabIndex = 56;
            this.buttonDelKontakte.Text = "Del Kont";
            this.buttonDelKontakte.UseVisualStyleBackColor = true;
            this.buttonDelKontakte.Click += new EventHandler(this.buttonDelKontakte_Click);
            // 
            // buttonDelArtikel
            // 
            this.buttonDelArtikel.Location = new System.Drawing.Point(691, 504);
            this.buttonDelArtikel.Name = "buttonDelArtikel";
            this.buttonDelArtikel.Size = new System.Drawing.Size(68, 43);
            this.buttonDelArtikel.TabIndex = 57;
            this.buttonDelArtikel.Text = "Del Artikel";
            this.buttonDelArtikel.UseVisualStyleBackColor = true;
            this.buttonDelArtikel.Click += new EventHandler(this.buttonDelArtikel_Click);
            // 
            // buttonDelDokumente
            // 
            this.buttonDelDokumente.Location = new System.Drawing.Point(765, 504);
            this.buttonDelDokumente.Name = "buttonDelDokumente";
            this.buttonDelDokumente.Size = new System.Drawing.Size(68, 43);
            this.buttonDelDokumente.TabIndex = 58;
            this.buttonDelDokumente.Text = "Del Dokum";
            this.buttonDelDokumente.UseVisualStyleBackColor = true;
            this.buttonDelDokumente.Click += new EventHandler(this.buttonDelDokumente_Click);
            // 
            // primeBrowserFileControl
            // 
            this.primeBrowserFileControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.primeBrowserFileControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeBrowserFileControl.Filter = "";
            this.primeBrowserFileControl.Location = new System.Drawing.Point(469, 429);
            this.primeBrowserFileControl.Name = "primeBrowserFileControl";
            this.primeBrowserFileControl.Size = new System.Drawing.Size(364, 20);
            this.primeBrowserFileControl.TabIndex = 38;
            this.primeBrowserFileControl.Value = "";
            // 
            // buttonClearDB
            // 
            this.buttonClearDB.Location = new System.Drawing.Point(469, 44);
            this.buttonClearDB.Name = "buttonClearDB";
            this.buttonClearDB.Size = new System.Drawing.Size(181, 43);
            this.buttonClearDB.TabIndex = 59;
            this.buttonClearDB.Text = "Clear DB";
            this.buttonClearDB.UseVisualStyleBackColor = true;
            this.buttonClearDB.Click += new EventHandler(this.buttonClearDB_Click);
            // 
            // buttonZefixApi
            // 
            this.buttonZefixApi.Location = new System.Drawing.Point(469, 270);
            this.buttonZefixApi.Name = "buttonZefixApi";
            this.buttonZefixApi.Size = new System.Drawing.Size(181, 43);
            this.buttonZefixApi.TabIndex = 60;
            this.buttonZefixApi.Text = "Zefix Api";
            this.buttonZefixApi.UseVisualStyleBackColor = true;
            this.buttonZefixApi.Click += new EventHandler(this.buttonZefixApi_Click);
            // 
            // buttonQrAdressCheck
            // 
            this.buttonQrAdressCheck.Location = new System.Drawing.Point(261, 329);
            this.buttonQrAdressCheck.Name = "buttonQrAdressCheck";
            this.buttonQrAdressCheck.Size = new System.Drawing.Size(181, 43);
            this.buttonQrAdressCheck.TabIndex = 61;
            this.buttonQrAdressCheck.Text = "Check Adress";
            this.buttonQrAdressCheck.UseVisualStyleBackColor = true;
            this.buttonQrAdressCheck.Click += new EventHandler(this.buttonQrAdressCheck_Click);
            // 
            // DevForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(1015, 557);
            this.Controls.Add(this.buttonQrAdressCheck);
            this.Controls.Add(this.buttonZefixApi);
            this.Controls.Add(this.buttonClearDB);
            this.Controls.Add(this.buttonDelDokumente);
            this.Controls.Add(this.buttonDelArtikel);
            this.Controls.Add(this.buttonDelKontakte);
            this.Controls.Add(this.buttonDelOfferte);
            this.Controls.Add(this.buttonDelRech);
            this.Controls.Add(this.buttonSetUserField);
            this.Controls.Add(this.labelHandels2);
            this.Controls.Add(this.labelHandels1);
            this.Controls.Add(this.buttonFtpTest);
            this.Controls.Add(this.buttonMsgBox);
            this.Controls.Add(this.buttonSqlRestore);
            this.Controls.Add(this.numericUpDownSqlError);
            this.Controls.Add(this.buttonRemoveAdminMenues);
            this.Controls.Add(this.buttonSqlError);
            this.Controls.Add(this.buttonSql);
            this.Controls.Add(this.buttonSqlImport);
            this.Controls.Add(this.primeBrowserFileControl);
            this.Controls.Add(this.buttonExceptionEntityUpdate);
            this.Controls.Add(this.buttonConfigCloud);
            this.Controls.Add(this.labelDB);
            this.Controls.Add(this.buttonConfigLocal);
            this.Controls.Add(this.buttonTestCloudStorage);
            this.Controls.Add(this.buttonDecrypt);
            this.Controls.Add(this.buttonCrypt);
            this.Controls.Add(this.textBoxCrypt);
            this.Controls.Add(this.buttonOpenMail);
            this.Controls.Add(this.buttonOpenDir);
            this.Controls.Add(this.buttonInsertPrimeConfigs);
            this.Controls.Add(this.buttonExitApp);
            this.Controls.Add(this.buttonDelDB);
            this.Controls.Add(this.buttonEsrBankTest);
            this.Controls.Add(this.buttonEsrPdf);
            this.Controls.Add(this.buttonViewLog);
            this.Controls.Add(this.buttonInsDemoData);
            this.Controls.Add(this.buttonExceptionUH);
            this.Controls.Add(this.buttonExceptionH);
            this.Controls.Add(this.buttonExit);
            this.Name = "DevForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Developer Fenster";
            this.FormClosed += new FormClosedEventHandler(this.DevForm_FormClosed);
            this.Load += new EventHandler(this.DevForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSqlError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer

        #region Konstruktoren

        public DevForm()
        {
            logKonstruktor();

            InitializeComponent();
            StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonExit, StyleFactory.ImageTyp.Close, StyleFactory.ImageSize.Normal, 0);
            StyleFactory.SetButtonStyles(buttonExceptionH, StyleFactory.ImageTyp.Error, StyleFactory.ImageSize.Normal, 0);
            StyleFactory.SetButtonStyles(buttonExceptionUH, StyleFactory.ImageTyp.Error, StyleFactory.ImageSize.Normal, 0);
            ResumeLayout();
        }

        #endregion Konstruktoren

        #region Eventhandler

        private void DevForm_Load(object sender, EventArgs e)
        {
            logLoad();
            labelDB.Text = _unitOfWork.Context.Database.Connection.ConnectionString;
            labelDB.Font = new System.Drawing.Font(labelDB.Font.Name, 7, labelDB.Font.Style);
            labelHandels1.Text = "GDI Hdl: " + FormFactory.GetGuiResourcesGDIHandleCount().ToString();
            labelHandels2.Text = "USER Hdl: " + FormFactory.GetGuiResourcesUserHandleCount().ToString();
        }

        private void DevForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        private void buttonExceptionH_Click(object sender, EventArgs e)
        {
            try
            {
                throw new ArgumentException("TEST The parameter was invalid");
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new ExceptionForm(exception, "beim Hinzufügen")) exceptionForm.ShowDialog(this);
            }
        }

        private void buttonExceptionUH_Click(object sender, EventArgs e)
        {
            throw new ArgumentException("TEST The parameter was invalid");
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonInsDemoData_Click(object sender, EventArgs e)
        {
            new DemoDataFactory(_unitOfWork).InsertOffertenRechnungenData();
            AppExitFactory.ApplicationRestart(true);
        }

        private void buttonViewLog_Click(object sender, EventArgs e)
        {
            FileStart.Start(Application.StartupPath + "\\Log.txt");
        }

        private void buttonEsrFullPdf_Click(object sender, EventArgs e)
        {
            try
            {
                int referenznr = new Random().Next(1111, 999999999);

                var printInfo = new PdfFactory("DE");
                printInfo.SetOffset(0, 0);
                var dataset = printInfo.NewDataSet();
                ReportingDataSet.DokumentRow dr = printInfo.GetDocumentRow();
                dr.DocID = "";
                dr.Titel = "Einzahlungsschein Nr. 4087";
                dr.TextEnd = "asd asdf asdf asdf asdf asdf sad fasdf asdf asdf sadaf asdf";
                dataset.Dokument.AddDokumentRow(dr);
                var esr = new EsrFactory();
                var empfaengerBank = "Zürcher Kantonalbank" + Environment.NewLine + "8010 Zürich";
                var empfaengerAdresse = "Nordlicht Informatik" + Environment.NewLine + "Lindenweg 12" + Environment.NewLine + "Postfach" + Environment.NewLine + "8000 Beispielstadt";
                var zusatzAdresse = "Musterfirma AG" + Environment.NewLine + "Musterstrasse 55" + Environment.NewLine + "Postfach" + Environment.NewLine + "8080 Musterhausen";

                esr.AddData(BelegArt.EsrInChf, "01-200027-2", 87563949.75M, referenznr.ToString(), "000000", empfaengerBank, empfaengerAdresse, zusatzAdresse);
                esr.SetEsrDataSet(dataset);

                var reportResource = "ReportEsrPdf.rdlc";

                printInfo.SaveAndOpen("ESR", "ESR", "ESR", reportResource, reportResource, referenznr);
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new ExceptionForm(exception, "beim ESR-PDF-Erstellen")) exceptionForm.ShowDialog(this);
            }
        }

        private void buttonEsrBankTest_Click(object sender, EventArgs e)
        {
            try
            {
                var random = new Random();
                int referenznr = random.Next(1111, 999999999);

                decimal Betrag = RoundFactory.SwissFrankNormal((decimal)random.Next(5, 1399999) / 100);
                var zusatzAdresse = "Musterfirma AG" + Environment.NewLine + "Musterstrasse 55" + Environment.NewLine + "Postfach" + Environment.NewLine + "8080 Musterhausen";

                var printInfo = new PdfFactory("DE");
                printInfo.SetOffset(0, 0);
                var dataset = printInfo.NewDataSet();
                ReportingDataSet.DokumentRow dr = printInfo.GetDocumentRow();
                dr.DocID = "";
                dr.Titel = "Einzahlungsschein Nr. 4087";
                dr.TextEnd = "asd asdf asdf asdf asdf asdf sad fasdf asdf asdf sadaf asdf";
                dataset.Dokument.AddDokumentRow(dr);
                var esr = new EsrFactory();
                esr.AddData(BelegArt.EsrInChf, Betrag, referenznr.ToString(), zusatzAdresse);
                esr.SetEsrDataSet(dataset);

                var reportResource = "ReportEsrPdf.rdlc";

                printInfo.SaveAndOpen("ESR", "ESR", "ESR", reportResource, reportResource, referenznr);
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new ExceptionForm(exception, "beim ESR-PDF-Erstellen")) exceptionForm.ShowDialog(this);
            }
        }

        private void buttonDelDB_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                _unitOfWork.DeleteDatabase();
                AppExitFactory.ApplicationExit(true);
            }
        }

        private void buttonExitApp_Click(object sender, EventArgs e)
        {
            AppExitFactory.ApplicationExit(true);
        }

        private void buttonInsertPrimeConfigs_Click(object sender, EventArgs e)
        {
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma, "Nordlicht Informatik");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Adresse, "Lindenweg 12");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Postfach, "");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Ort, "Beispielstadt");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Plz, "CH-8000");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Land, "Schweiz");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Telefon, "+41 00 000 00 00");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Fax, "");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Email, "info@nordlicht.example");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Webseite, "www.nordlicht.example");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MWST, "CHE-000.000.000 MWST");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.IBAN, "CH0000000000000000000");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Slogan, "Unsere Software macht Ihr Unternehmen effizienter" + Environment.NewLine + "www.nordlicht.example");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, @"D:\Geschäft\Nordlicht\Grafik\logo_250.jpg");
            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderName, "Jonas Keller");
            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderFunktion, "Geschäftsinhaber");
            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.UnsereReferenz, "Jonas Keller");
            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.TageGueltig, "30");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderName, "Jonas Keller");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderFunktion, "Geschäftsinhaber");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.UnsereReferenz, "Jonas Keller");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.ZahlbarBis, "30");
            SettingsFactory.Set(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.ZahlbarBis, "10");
            SettingsFactory.Set(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.ZahlbarBis, "10");
            SettingsFactory.Set(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.ZahlbarBis, "10");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Firma, "Nordlicht Informatik");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Adresse, "Lindenweg 12");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Ort, "Beispielstadt");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Plz, "CH-8000");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.InklEsr, "true");
            _unitOfWork.Save();
        }

        private void buttonOpenDir_Click(object sender, EventArgs e)
        {
            FileStart.Start(Application.StartupPath);
        }

        private void buttonOpenMail_Click(object sender, EventArgs e)
        {
            var pdfPfad = @"D:\Geschäft\Nordlicht\Buchhaltung\Belege\_ungebucht\20150925_000_SipCall Guthaben.pdf";

            MailFactory mf = new MailFactory();
            mf.AddAttachment(pdfPfad);
            mf.AddRecipientTo("person1@somewhere.com");
            mf.SendMailPopup("testing",
                "body text");
        }

        private void buttonCrypt_Click(object sender, EventArgs e)
        {
            textBoxCrypt.Text = new CryptFactory().Encrypt(textBoxCrypt.Text);
        }

        private void buttonDecrypt_Click(object sender, EventArgs e)
        {
            textBoxCrypt.Text = new CryptFactory().Decrypt(textBoxCrypt.Text);
        }

        private void textBoxCrypt_Click(object sender, EventArgs e)
        {
            textBoxCrypt.SelectAll();
        }

        private void buttonTestCloudStorage_Click(object sender, EventArgs e)
        {
            AzureStorageFactory azureStorage = new AzureStorageFactory();

            //Upload
            azureStorage.UploadBlob("test", "offerten/logo_500.png", @"D:\Geschäft\Nordlicht\Grafik\logo_500.png");
            azureStorage.UploadBlob("test", "offerten/logo_400.png", @"D:\Geschäft\Nordlicht\Grafik\logo_400.png");
            azureStorage.UploadBlob("test", "offerten/logo_300.png", @"D:\Geschäft\Nordlicht\Grafik\logo_300.png");
            //List
            var list = azureStorage.ListBlob("test");
            PrimeMsgBox.Show(string.Join(Environment.NewLine, list), "List", MessageBoxButtons.OK, MessageBoxIcon.Information);

            //Download
            azureStorage.DownloadBlob("test", "offerten/logo_500.png", @"D:\logo_500.png");
            azureStorage.DownloadBlob("test", "offerten/logo_400.png", @"D:\logo_400.png");
            azureStorage.DownloadBlob("test", "offerten/logo_300.png", @"D:\logo_300.png");
            //Delete
            azureStorage.DeleteBlob("test", "offerten/logo_500.png");
            azureStorage.DeleteBlob("test", "offerten/logo_400.png");
            azureStorage.DeleteBlob("test", "offerten/logo_300.png");
            azureStorage.DeleteContainer("test");
        }

        private void buttonConfigLocal_Click(object sender, EventArgs e)
        {
            File.WriteAllText(Application.StartupPath + "\\NoCloud.txt", "");
            var localPath = Application.StartupPath + "\\PrimeConfig.dat";
            if (File.Exists(localPath))
            {
                File.Delete(localPath);
                AppExitFactory.ApplicationExit(true);
            }
        }

        private void buttonConfigCloud_Click(object sender, EventArgs e)
        {
            var localAdminPath = Application.StartupPath + "\\PrimeConfig_Admin.dat";
            var localPath = Application.StartupPath + "\\PrimeConfig.dat";
            var localNoCloudPath = Application.StartupPath + "\\NoCloud.txt";
            if (File.Exists(localNoCloudPath))
            {
                File.Delete(localNoCloudPath);
            }
            if (File.Exists(localAdminPath))
            {
                File.Copy(localAdminPath, localPath, true);
                AppExitFactory.ApplicationExit(true);
            }
        }

        private void buttonExceptionEntityUpdate_Click(object sender, EventArgs e)
        {
            _unitOfWork.Repository<Kontakt>().Update(null);
        }

        private void buttonSqlImport_Click(object sender, EventArgs e)
        {
            if (File.Exists(primeBrowserFileControl.Value))
            {
                var path = File.ReadAllText(primeBrowserFileControl.Value);

                if (_unitOfWork.Repository<Rechnung>().GetAllReadOnly().Count() >= 3)
                {
                    if (PrimeMsgBox.Show("Wollen Sie wirklich alle Daten überschreiben?", "Überschreiben", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }

                var rows = SqlFactory.Import(path);
                PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + rows + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonSql_Click(object sender, EventArgs e)
        {
            if (textBoxCrypt.Text.Trim() != "")
            {
                var sql = textBoxCrypt.Text.Trim();
                var rows = SqlFactory.Import(sql);
                PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + rows + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonSqlError_Click(object sender, EventArgs e)
        {
            if (numericUpDownSqlError.Value == 1)
            {
                var t = _unitOfWork.BeginTransaction();
                var artikel = _unitOfWork.Repository<Artikel>().Create();
                artikel.Name = "Test";
                artikel.Menge = 10.6666M;
                _unitOfWork.Repository<Artikel>().Insert(artikel);
                _unitOfWork.Repository<Artikel>().Save();
                _unitOfWork.Repository<Artikel>().CommitTransaction(t);
                _unitOfWork.Repository<Artikel>().RollbackTransaction(t);
            }
            if (numericUpDownSqlError.Value == 2)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                artikel.Einheit_OID = Guid.NewGuid();
                _unitOfWork.Repository<Artikel>().Update(artikel);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 3)
            {
                var rs = _unitOfWork.Repository<RechnungStatus>().GetFirst();
                _unitOfWork.Repository<RechnungStatus>().Delete(rs);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 4)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                List<string> list = new List<string>();

                for (int i = 1; i <= 99999; i++)
                {
                    list.Add("asdfasdfasdfasdfasasdfasdfsadfadfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdfasdf");
                }
                artikel.Name = string.Join("asdfasfdasasdfasdfasdfasdfasdfasdfasdfdfasdfasdfasdf", list);
                _unitOfWork.Repository<Artikel>().Update(artikel);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 5)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                _unitOfWork.ExecuteSqlCommand("DELETE FROM Artikels;", true);
                artikel.Name = "asdf";
                _unitOfWork.Repository<Artikel>().Update(artikel);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 6)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                _unitOfWork.ExecuteSqlCommand("DELETE FROM Artikels;", true);
                _unitOfWork.Repository<Artikel>().Delete(artikel);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 7)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                artikel.Name = "asdf";
                _unitOfWork.Repository<Artikel>().Update(artikel);
                _unitOfWork.ExecuteSqlCommand("Update Artikels SET Name = 'dasdfsdasdf';", true);
                _unitOfWork.Repository<Artikel>().Save();
            }
            if (numericUpDownSqlError.Value == 8)
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetFirst();
                _unitOfWork.Repository<Artikel>().Delete(artikel);
                _unitOfWork.ExecuteSqlCommand("Update Artikels SET Name = 'dasdfsdasdf';", true);
                _unitOfWork.Repository<Artikel>().Save();
            }
            // INSERT FEHLER
            if (numericUpDownSqlError.Value == 9)
            {
                var artikel = _unitOfWork.Repository<Artikel>().Create();
                artikel.ArtikelNr = "1";
                artikel.Name = "asdfadd";
                artikel.Beschreibung = "asdf";
                artikel.Einheit_OID = _unitOfWork.Repository<Einheit>().GetFirst().OID;
                artikel.Mwst_OID = _unitOfWork.Repository<Mwst>().GetFirst().OID;
                artikel.Waehrung_OID = _unitOfWork.Repository<Waehrung>().GetFirst().OID;
                _unitOfWork.Repository<Artikel>().Update(artikel);
                _unitOfWork.Repository<Artikel>().Save();
            }
        }

        private void buttonRemoveAdminMenues_Click(object sender, EventArgs e)
        {
            SettingsFactory.DeleteSuperAdminMenu();
            ((ToolStripMenuItem)((MenuStrip)Application.OpenForms[0].Controls["msMenu"]).Items[0]).DropDownItems[0].Visible = false;
            _unitOfWork.Save();
            Close();
        }

        private void buttonSqlRestore_Click(object sender, EventArgs e)
        {
            if (File.Exists(primeBrowserFileControl.Value))
            {
                _unitOfWork.RestoreDatabase(primeBrowserFileControl.Value);
                PrimeMsgBox.Show("Der Restore ist nun abgeschlossen.", "Restore", MessageBoxButtons.OK, MessageBoxIcon.Information);
                AppExitFactory.ApplicationRestart(true);
            }
        }

        private void buttonMsgBox_Click(object sender, EventArgs e)
        {
            using SaveFileDialog saveFileFactory = new SaveFileDialog();
            saveFileFactory.InitialDirectory = Application.StartupPath;
            saveFileFactory.CheckFileExists = false;
            saveFileFactory.CheckPathExists = true;
            saveFileFactory.Title = "Kontakte Export";
            saveFileFactory.FileName = "Kontakte.sql";
            saveFileFactory.Filter = "Sqlfile (*.sql)|*.sql";
            if (saveFileFactory.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                var path = saveFileFactory.FileName;
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.AppendAllText(path, "TRUNCATE TABLE phone;" + Environment.NewLine);
                string sq = "INSERT INTO phone (Name,Telefon) VALUES ";
                var list = _unitOfWork.Repository<Kontakt>().GetAllReadOnly().OrderBy(k => k.KundenNr);
                foreach (var x in list)
                {
                    var f = x.Firmenname?.Replace("'", "\\'").Trim();
                    if (string.IsNullOrEmpty(f))
                    {
                        f = x.Name?.Replace("'", "\\'").Trim();
                    }
                    var t = x.Telefon?.Replace(" ", "").Replace("+", "00").Replace("0041", "0").Replace("/", "").Trim();
                    t = (t + " " + x.Mobile?.Replace(" ", "").Replace("+", "00").Replace("0041", "0").Replace("/", "")).Trim();
                    t = (t + " " + x.Fax?.Replace(" ", "").Replace("+", "00").Replace("0041", "0").Replace("/", "")).Trim();
                    File.AppendAllText(path, sq + "('" + f + "','" + t.Replace(" ", ",") + "');" + Environment.NewLine);
                }
                Cursor.Current = Cursors.Default;
                FileStart.Start(path);
            }
        }

        private void buttonFtpTest_Click(object sender, EventArgs e)
        {
            try
            {
                MailFactory.RemoveAttacementsMails();
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new ExceptionForm(exception, "beim Treuhänderexport")) exceptionForm.ShowDialog(this);
            }
        }

        private void buttonSetUserField_Click(object sender, EventArgs e)
        {
            var path = DirectoryFactory.GetTempPath() + "\\UserFields.conf";
            FieldFactory.SetUserFields(path);

            MailFactory mf = new MailFactory();
            mf.AddAttachment(path);

            mf.SendMailPopup("Ihre gewünschten Felder",
                "Sehr geehrter Herr {nl}{nl}Wie gewünscht senden wir Ihnen die Erweiterung um die gewünschten Felder zu.{nl}" +
                "Bitte kopieren Sie die Datei im Anhang in folgendes Verzeichnis:{nl}" +
                @"C:\Program Files (x86)\Prime Offerten Rechnungen\{nl}" +
                "Bitte starten Sie nun unsere Software neu und Sie werden die Felder{nl}unter Offerten und/oder Rechnungen -> Texte bearbeiten sehen.{nl}{nl}" +
                "Bei Fragen stehe ich Ihnen gerne zur Verfügung.{nl}");
        }

        private void buttonDelRech_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                var rechnungen = _unitOfWork.Repository<Rechnung>().GetAll();
                foreach (var r in rechnungen)
                {
                    _unitOfWork.Repository<Rechnung>().Delete(r);
                }
                _unitOfWork.Repository<Rechnung>().Save();
                PrimeMsgBox.Show("Das Löschen war erfolgreich.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonDelOfferte_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                var offerten = _unitOfWork.Repository<Offerte>().GetAll();
                foreach (var o in offerten)
                {
                    _unitOfWork.Repository<Offerte>().Delete(o);
                }
                _unitOfWork.Repository<Offerte>().Save();
                PrimeMsgBox.Show("Das Löschen war erfolgreich.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonDelKontakte_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                var kontakte = _unitOfWork.Repository<Kontakt>().GetAll();
                foreach (var k in kontakte)
                {
                    _unitOfWork.Repository<Kontakt>().Delete(k);
                }
                _unitOfWork.Repository<Kontakt>().Save();
                PrimeMsgBox.Show("Das Löschen war erfolgreich.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonDelArtikel_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                var artikel = _unitOfWork.Repository<Artikel>().GetAll();
                foreach (var a in artikel)
                {
                    _unitOfWork.Repository<Artikel>().Delete(a);
                }
                _unitOfWork.Repository<Artikel>().Save();
                PrimeMsgBox.Show("Das Löschen war erfolgreich.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonDelDokumente_Click(object sender, EventArgs e)
        {
            if (!UnitOfWork.IsCloud())
            {
                var dokumente = _unitOfWork.Repository<DataAccess.Models.Document>().GetAll();
                foreach (var a in dokumente)
                {
                    _unitOfWork.Repository<DataAccess.Models.Document>().Delete(a);
                }
                _unitOfWork.Repository<DataAccess.Models.Document>().Save();
                PrimeMsgBox.Show("Das Löschen war erfolgreich.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonClearDB_Click(object sender, EventArgs e)
        {
            var path = FileFactory.GetTempPathWithFile("clear.sql");
            SqlFactory.GetDeleteTabels(path);

            var rows = SqlFactory.Import(System.IO.File.ReadAllText(path));
            PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + rows + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void buttonZefixApi_Click(object sender, EventArgs e)
        {
            var kontakt = _unitOfWork.Repository<Kontakt>().GetFirst(x => x.KundenNr == 5000);
            WebClient.SendZefixCheck(kontakt, _unitOfWork);
        }

        private void buttonQrAdressCheck_Click(object sender, EventArgs e)
        {
            string text = "";
            var sqrc = new Contact("test", "4872", "Beispielstadt", "CH", "Strasse 48", true);

            var kontakte = _unitOfWork.Repository<Kontakt>().GetAll();
            foreach (var k in kontakte)
            {
                (string name1, string name2) = sqrc.ParseAddress(k.Adresse);

                text += name1 + " === " + name2 + Environment.NewLine;
            }

            var path = @"D:\Download\test.txt";
            File.WriteAllText(path, text);
            FileStart.Start(path);
        }

        #endregion Eventhandler
    }
}
#endif
