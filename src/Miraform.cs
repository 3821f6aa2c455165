/*
 * Runs the main window of a form layout designer: a layout is a named background image with label
 * and field items placed over it. The shared object u.xo.xl holds the current layout, and this
 * window edits it through menus, toolbar, mouse and a property grid. Mouse handlers turn screen
 * points into layout units using the zoom level, where 20 means 100%. They then hit-test, create,
 * move or resize items through the shared selection, hit code and last-point fields. Saving,
 * running, printing and export all require a layout name first, and most of them work on files
 * named after that name in the data folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using miraliblite;
using System.Drawing.Printing;

namespace miraformlite
{
	public class Miraform : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path of the last image chosen in background_select.
		/// </summary>
		private string fn;
		/// <summary>
		/// Hit code of the item under the pointer from iitem.check: below 0 is a miss, 0 is a move,
		/// and 1 to 8 are resize handles, as the cases in do_move label them. Hover and press both
		/// overwrite it, and do_move reads it.
		/// </summary>
		private int c_type;
		/// <summary>
		/// Last pointer position in layout units, not screen pixels. do_move measures each drag
		/// step from here and then advances it.
		/// </summary>
		private int m_x0;
		private int m_y0;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuItem l_new;
		private System.Windows.Forms.OpenFileDialog openImageDialog;
		private System.Windows.Forms.Panel tool_panel;
		private System.Windows.Forms.Panel img_panel;
		private System.Windows.Forms.ToolBarButton b_new;
		private System.Windows.Forms.ToolBarButton b_load;
		private System.Windows.Forms.ToolBarButton b_save;
		private System.Windows.Forms.PropertyGrid pg = new PropertyGrid();
		private System.Windows.Forms.ImageList tb_imageList;
		private System.Windows.Forms.ToolBar main_toolBar;
		private System.Windows.Forms.ToolBarButton b_zoom;
		private System.Windows.Forms.ContextMenu zoom_menu;
		private System.Windows.Forms.MenuItem z_150;
		private System.Windows.Forms.MenuItem z_125;
		private System.Windows.Forms.MenuItem z_100;
		private System.Windows.Forms.MenuItem z_50;
		private System.Windows.Forms.MenuItem z_10;
		private System.Windows.Forms.MenuItem z_75;
		private System.Windows.Forms.MenuItem z_25;
		private System.Windows.Forms.MainMenu mainMenu2;
		private System.Windows.Forms.Panel toolbar_panel;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel property_panel;
		private System.Windows.Forms.MenuItem l_background;
		private System.Windows.Forms.MenuItem l_load;
		private System.Windows.Forms.MenuItem l_save;
		private System.Windows.Forms.MenuItem l_save_as;
		private System.Windows.Forms.PictureBox img;
		private System.Windows.Forms.ToolBarButton b_separator;
		private System.Windows.Forms.ToolBarButton b_pointer;
		private System.Windows.Forms.ToolBarButton b_label;
		private System.Windows.Forms.ToolBarButton b_field;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem e_delete;
		private System.Windows.Forms.MenuItem f_exit;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem v_preview;
		private System.Windows.Forms.MenuItem p_print;
		private System.Windows.Forms.MenuItem p_preview;
		private System.Windows.Forms.MenuItem p_setup;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_data;
		private System.Windows.Forms.ToolBarButton b_run;
		private System.Windows.Forms.ToolBarButton b_separator_2;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.ToolBarButton b_separator_3;
		private System.Windows.Forms.ToolBarButton b_print;
		private System.Windows.Forms.ToolBarButton b_preview;
		private System.Windows.Forms.MenuItem m_export;
		private System.Windows.Forms.SaveFileDialog ExportDialog;
		private System.Windows.Forms.MenuItem h_about;
		private System.Windows.Forms.MenuItem h_help;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.ToolBarButton b_separator_4;
		private System.Windows.Forms.MenuItem d_csv;
		private System.Windows.Forms.MenuItem h_upgrade;

		/// <summary>
		/// Item that drags act on; null means the layout itself is shown in the property grid.
		/// </summary>
		private miraliblite.iitem xsel = null; //selected item
		/// <summary>
		/// Tool mode: 'N' pointer, 'F' add field, 'L' add label. Set it through the mode property
		/// so the toolbar buttons follow.
		/// </summary>
		private char m_mode = 'N';
		/// <summary>
		/// Set by naming, background, mouse-up and delete; cleared by save. check_changes reads it
		/// to decide whether to prompt.
		/// </summary>
		private bool changed = false;

		/// <summary>
		/// True between a mouse press that hit or created an item and the matching release; while
		/// it is set, mouse moves drag xsel.
		/// </summary>
		private bool capture = false; //mouse capture mode
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Miraform()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The shared state must exist before anything touches u.xo, so this runs before
			// init_form.
			miraliblite.u.init();
			u.xo.xl.path = u.datapath;

			init_form();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Miraform));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.l_new = new System.Windows.Forms.MenuItem();
			this.l_load = new System.Windows.Forms.MenuItem();
			this.l_save = new System.Windows.Forms.MenuItem();
			this.l_save_as = new System.Windows.Forms.MenuItem();
			this.l_background = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.p_setup = new System.Windows.Forms.MenuItem();
			this.p_preview = new System.Windows.Forms.MenuItem();
			this.p_print = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.f_exit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.e_delete = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.v_preview = new System.Windows.Forms.MenuItem();
			this.m_export = new System.Windows.Forms.MenuItem();
			this.m_data = new System.Windows.Forms.MenuItem();
			this.d_csv = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.h_help = new System.Windows.Forms.MenuItem();
			this.h_upgrade = new System.Windows.Forms.MenuItem();
			this.h_about = new System.Windows.Forms.MenuItem();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.tool_panel = new System.Windows.Forms.Panel();
			this.property_panel = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.toolbar_panel = new System.Windows.Forms.Panel();
			this.main_toolBar = new System.Windows.Forms.ToolBar();
			this.b_new = new System.Windows.Forms.ToolBarButton();
			this.b_load = new System.Windows.Forms.ToolBarButton();
			this.b_save = new System.Windows.Forms.ToolBarButton();
			this.b_zoom = new System.Windows.Forms.ToolBarButton();
			this.zoom_menu = new System.Windows.Forms.ContextMenu();
			this.z_150 = new System.Windows.Forms.MenuItem();
			this.z_125 = new System.Windows.Forms.MenuItem();
			this.z_100 = new System.Windows.Forms.MenuItem();
			this.z_75 = new System.Windows.Forms.MenuItem();
			this.z_50 = new System.Windows.Forms.MenuItem();
			this.z_25 = new System.Windows.Forms.MenuItem();
			this.z_10 = new System.Windows.Forms.MenuItem();
			this.b_separator = new System.Windows.Forms.ToolBarButton();
			this.b_preview = new System.Windows.Forms.ToolBarButton();
			this.b_print = new System.Windows.Forms.ToolBarButton();
			this.b_separator_3 = new System.Windows.Forms.ToolBarButton();
			this.b_run = new System.Windows.Forms.ToolBarButton();
			this.b_separator_2 = new System.Windows.Forms.ToolBarButton();
			this.b_pointer = new System.Windows.Forms.ToolBarButton();
			this.b_field = new System.Windows.Forms.ToolBarButton();
			this.b_label = new System.Windows.Forms.ToolBarButton();
			this.b_separator_4 = new System.Windows.Forms.ToolBarButton();
			this.tb_imageList = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.img_panel = new System.Windows.Forms.Panel();
			this.img = new System.Windows.Forms.PictureBox();
			this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
			this.mainMenu2 = new System.Windows.Forms.MainMenu();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.ExportDialog = new System.Windows.Forms.SaveFileDialog();
			this.tool_panel.SuspendLayout();
			this.toolbar_panel.SuspendLayout();
			this.img_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem4,
																					  this.menuItem2,
																					  this.m_data,
																					  this.menuItem12});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.l_new,
																					  this.l_load,
																					  this.l_save,
																					  this.l_save_as,
																					  this.l_background,
																					  this.menuItem3,
																					  this.p_setup,
																					  this.p_preview,
																					  this.p_print,
																					  this.menuItem5,
																					  this.f_exit});
			this.menuItem1.Text = "File";
			// 
			// l_new
			// 
			this.l_new.Index = 0;
			this.l_new.Text = "New";
			this.l_new.Click += new System.EventHandler(this.l_new_Click);
			// 
			// l_load
			// 
			this.l_load.Index = 1;
			this.l_load.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.l_load.Text = "Load";
			this.l_load.Click += new System.EventHandler(this.l_load_Click);
			// 
			// l_save
			// 
			this.l_save.Index = 2;
			this.l_save.Text = "Save";
			this.l_save.Click += new System.EventHandler(this.l_save_Click);
			// 
			// l_save_as
			// 
			this.l_save_as.Index = 3;
			this.l_save_as.Text = "Save As";
			this.l_save_as.Click += new System.EventHandler(this.l_save_as_Click);
			// 
			// l_background
			// 
			this.l_background.Index = 4;
			this.l_background.Text = "Background";
			this.l_background.Click += new System.EventHandler(this.l_background_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			// 
			// p_setup
			// 
			this.p_setup.Index = 6;
			this.p_setup.Text = "Page Setup";
			this.p_setup.Click += new System.EventHandler(this.p_setup_Click);
			// 
			// p_preview
			// 
			this.p_preview.Index = 7;
			this.p_preview.Text = "Print Preview";
			this.p_preview.Click += new System.EventHandler(this.p_preview_Click);
			// 
			// p_print
			// 
			this.p_print.Index = 8;
			this.p_print.Text = "Print...";
			this.p_print.Click += new System.EventHandler(this.p_print_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 9;
			this.menuItem5.Text = "-";
			// 
			// f_exit
			// 
			this.f_exit.Index = 10;
			this.f_exit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.f_exit.Text = "Exit";
			this.f_exit.Click += new System.EventHandler(this.f_exit_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.e_delete});
			this.menuItem4.Text = "Edit";
			// 
			// e_delete
			// 
			this.e_delete.Index = 0;
			this.e_delete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.e_delete.Text = "Delete";
			this.e_delete.Click += new System.EventHandler(this.e_delete_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.v_preview,
																					  this.m_export});
			this.menuItem2.Text = "Run";
			// 
			// v_preview
			// 
			this.v_preview.Index = 0;
			this.v_preview.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.v_preview.Text = "Save and Run";
			this.v_preview.Click += new System.EventHandler(this.v_preview_Click);
			// 
			// m_export
			// 
			this.m_export.Index = 1;
			this.m_export.Text = "Export Runnable Layout";
			this.m_export.Click += new System.EventHandler(this.m_export_Click);
			// 
			// m_data
			// 
			this.m_data.Index = 3;
			this.m_data.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.d_csv,
																				   this.menuItem6});
			this.m_data.Text = "Data";
			this.m_data.Click += new System.EventHandler(this.m_data_Click);
			// 
			// d_csv
			// 
			this.d_csv.Index = 0;
			this.d_csv.Text = "Comma Delimited Files";
			this.d_csv.Click += new System.EventHandler(this.d_csv_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "Database";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 4;
			this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.h_help,
																					   this.h_upgrade,
																					   this.h_about});
			this.menuItem12.Text = "Help";
			// 
			// h_help
			// 
			this.h_help.Index = 0;
			this.h_help.Text = "Gartalia Form Designer help";
			this.h_help.Click += new System.EventHandler(this.h_help_Click);
			// 
			// h_upgrade
			// 
			this.h_upgrade.Index = 1;
			this.h_upgrade.Text = "Upgrade to Gartalia Form Professional Edition";
			this.h_upgrade.Click += new System.EventHandler(this.h_upgrade_Click);
			// 
			// h_about
			// 
			this.h_about.Index = 2;
			this.h_about.Text = "About Gartalia Form Designer Lite";
			this.h_about.Click += new System.EventHandler(this.h_about_Click);
			// 
			// tool_panel
			// 
			this.tool_panel.BackColor = System.Drawing.SystemColors.Control;
			this.tool_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.property_panel,
																					 this.splitter2,
																					 this.toolbar_panel});
			this.tool_panel.Dock = System.Windows.Forms.DockStyle.Left;
			this.tool_panel.Name = "tool_panel";
			this.tool_panel.Size = new System.Drawing.Size(192, 405);
			this.tool_panel.TabIndex = 0;
			// 
			// property_panel
			// 
			this.property_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.property_panel.Location = new System.Drawing.Point(0, 63);
			this.property_panel.Name = "property_panel";
			this.property_panel.Size = new System.Drawing.Size(192, 342);
			this.property_panel.TabIndex = 3;
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 60);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(192, 3);
			this.splitter2.TabIndex = 2;
			this.splitter2.TabStop = false;
			// 
			// toolbar_panel
			// 
			this.toolbar_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.main_toolBar});
			this.toolbar_panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolbar_panel.DockPadding.Bottom = 3;
			this.toolbar_panel.Name = "toolbar_panel";
			this.toolbar_panel.Size = new System.Drawing.Size(192, 60);
			this.toolbar_panel.TabIndex = 1;
			// 
			// main_toolBar
			// 
			this.main_toolBar.ButtonSize = new System.Drawing.Size(23, 23);
			this.main_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.b_new,
																							this.b_load,
																							this.b_save,
																							this.b_zoom,
																							this.b_separator,
																							this.b_preview,
																							this.b_print,
																							this.b_separator_3,
																							this.b_run,
																							this.b_separator_2,
																							this.b_pointer,
																							this.b_field,
																							this.b_label,
																							this.b_separator_4});
			this.main_toolBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.main_toolBar.DropDownArrows = true;
			this.main_toolBar.ImageList = this.tb_imageList;
			this.main_toolBar.Name = "main_toolBar";
			this.main_toolBar.ShowToolTips = true;
			this.main_toolBar.Size = new System.Drawing.Size(192, 72);
			this.main_toolBar.TabIndex = 0;
			this.main_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// b_new
			// 
			this.b_new.ImageIndex = 0;
			this.b_new.Tag = "new";
			this.b_new.ToolTipText = "New Layout";
			// 
			// b_load
			// 
			this.b_load.ImageIndex = 1;
			this.b_load.Tag = "load";
			this.b_load.ToolTipText = "Load Layout";
			// 
			// b_save
			// 
			this.b_save.ImageIndex = 2;
			this.b_save.Tag = "save";
			this.b_save.ToolTipText = "Save Layout";
			// 
			// b_zoom
			// 
			this.b_zoom.DropDownMenu = this.zoom_menu;
			this.b_zoom.ImageIndex = 6;
			this.b_zoom.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.b_zoom.Tag = "zoom";
			this.b_zoom.ToolTipText = "Zoom Layout";
			// 
			// zoom_menu
			// 
			this.zoom_menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.z_150,
																					  this.z_125,
																					  this.z_100,
																					  this.z_75,
																					  this.z_50,
																					  this.z_25,
																					  this.z_10});
			this.zoom_menu.Popup += new System.EventHandler(this.zoom_menu_Popup);
			// 
			// z_150
			// 
			this.z_150.Index = 0;
			this.z_150.Text = "150%";
			this.z_150.Click += new System.EventHandler(this.z_150_Click);
			// 
			// z_125
			// 
			this.z_125.Index = 1;
			this.z_125.Text = "125%";
			this.z_125.Click += new System.EventHandler(this.z_125_Click);
			// 
			// z_100
			// 
			this.z_100.Index = 2;
			this.z_100.Text = "100%";
			this.z_100.Click += new System.EventHandler(this.z_100_Click);
			// 
			// z_75
			// 
			this.z_75.Index = 3;
			this.z_75.Text = "75%";
			this.z_75.Click += new System.EventHandler(this.z_75_Click);
			// 
			// z_50
			// 
			this.z_50.Index = 4;
			this.z_50.Text = "50%";
			this.z_50.Click += new System.EventHandler(this.z_50_Click);
			// 
			// z_25
			// 
			this.z_25.Index = 5;
			this.z_25.Text = "25%";
			this.z_25.Click += new System.EventHandler(this.z_25_Click);
			// 
			// z_10
			// 
			this.z_10.Index = 6;
			this.z_10.Text = "10%";
			this.z_10.Click += new System.EventHandler(this.z_10_Click);
			// 
			// b_separator
			// 
			this.b_separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// b_preview
			// 
			this.b_preview.ImageIndex = 16;
			this.b_preview.Tag = "preview";
			this.b_preview.ToolTipText = "Print Preview";
			// 
			// b_print
			// 
			this.b_print.ImageIndex = 15;
			this.b_print.Tag = "print";
			this.b_print.ToolTipText = "Print";
			// 
			// b_separator_3
			// 
			this.b_separator_3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// b_run
			// 
			this.b_run.ImageIndex = 14;
			this.b_run.Tag = "run";
			this.b_run.ToolTipText = "Save and Run Layout";
			// 
			// b_separator_2
			// 
			this.b_separator_2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// b_pointer
			// 
			this.b_pointer.ImageIndex = 11;
			this.b_pointer.Tag = "pointer";
			this.b_pointer.ToolTipText = "Move and resize items";
			// 
			// b_field
			// 
			this.b_field.ImageIndex = 12;
			this.b_field.Tag = "field";
			this.b_field.ToolTipText = "Add Editable Field";
			// 
			// b_label
			// 
			this.b_label.ImageIndex = 13;
			this.b_label.Tag = "label";
			this.b_label.ToolTipText = "Add Static Label";
			// 
			// b_separator_4
			// 
			this.b_separator_4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tb_imageList
			// 
			this.tb_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.tb_imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.tb_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tb_imageList.ImageStream")));
			this.tb_imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Location = new System.Drawing.Point(192, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 405);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// img_panel
			// 
			this.img_panel.BackColor = System.Drawing.SystemColors.Control;
			this.img_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.img_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.img});
			this.img_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.img_panel.Location = new System.Drawing.Point(195, 0);
			this.img_panel.Name = "img_panel";
			this.img_panel.Size = new System.Drawing.Size(549, 405);
			this.img_panel.TabIndex = 2;
			// 
			// img
			// 
			this.img.Dock = System.Windows.Forms.DockStyle.Fill;
			this.img.Name = "img";
			this.img.Size = new System.Drawing.Size(547, 403);
			this.img.TabIndex = 0;
			this.img.TabStop = false;
			this.img.Paint += new System.Windows.Forms.PaintEventHandler(this.img_Paint);
			this.img.DragDrop += new System.Windows.Forms.DragEventHandler(this.img_panel_DragDrop);
			this.img.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img_panel_MouseUp);
			this.img.MouseMove += new System.Windows.Forms.MouseEventHandler(this.img_panel_MouseMove);
			this.img.MouseDown += new System.Windows.Forms.MouseEventHandler(this.img_panel_MouseDown);
			// 
			// ExportDialog
			// 
			this.ExportDialog.FileName = "layout";
			// 
			// Miraform
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(744, 405);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.img_panel,
																		  this.splitter1,
																		  this.tool_panel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Miraform";
			this.Text = "Gartalia Form";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Miraform_Closing);
			this.tool_panel.ResumeLayout(false);
			this.toolbar_panel.ResumeLayout(false);
			this.img_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Miraform());
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			pageSetupDialog1 = new PageSetupDialog();
			pageSetupDialog1.Document = new PrintDocument();
			pageSetupDialog1.ShowDialog();		
		}


		private void l_new_Click(object sender, System.EventArgs e)
		{
			// create new layout
			layout_new();
		}

		/// <summary>
		/// Resets the shared layout to empty and wires the property grid and printing to it. Called
		/// at start-up and before each new or loaded layout.
		/// </summary>
		private void init_form()
		{
			u.xo.xl.bmorig = null;	
			u.xo.xl.bmzoom = null;	
			u.xo.xl.xitems.Clear();
			u.xo.xl.xname = "";
			u.xo.xl.csvfile = "";
			u.xo.xl.dbconn = "";
			u.xo.xl.dbtable = "";
			// Only updates the zoom button icon; the stored zoom level is kept.
			zoom_to_toolbar(u.xo.zoom);

			//property grid
			pg.CommandsVisibleIfAvailable = true;
			pg.Location = new System.Drawing.Point(0, 0);
			pg.Size = new System.Drawing.Size(200, 400);
			pg.TabIndex = 1;
			pg.Text = "Properties";
			pg.Dock = System.Windows.Forms.DockStyle.Fill;
			pg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.property_changed);
			pg.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.property_changed_2);
			pg.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.property_changed_3);

			//add property grid
			property_panel.Controls.Add(pg); 

			//clear flags
			this.mode = 'N';
			this.changed = false;
			// Points the property grid at the layout itself, because nothing is selected.
			unselect();

			//set print page handler
			u.xo.xl.pd.PrintPage += new PrintPageEventHandler(u.xo.xl.pd_PrintPage);

			//set printer
			u.xo.xl.pd.PrinterSettings.PrinterName = u.xo.xl.prs.PrinterName;
			// The print document takes its printer and page settings from the layout's own
			// settings objects, so page setup changes reach later prints and previews.
			u.xo.xl.pd.DefaultPageSettings = u.xo.xl.pgs;
			
		}



		/// <summary>
		/// Copies an image into the data folder as &lt;layout name&gt;.img and loads it as the
		/// background. Returns false if the file fails u.test_image_file or will not load. On
		/// failure only the in-memory bitmaps are put back; the old .img has already been deleted
		/// or overwritten.
		/// </summary>
		bool import_image(string a_fn)
		{
			// test if it is an image file
			if (! u.test_image_file(a_fn))
			{
				return false;
			}
			// remember old values
			Bitmap bmzoom = u.xo.xl.bmzoom;
			// The current bitmaps are kept here so the catch block can put them back.
			Bitmap bmorig = u.xo.xl.bmorig;
			FileAttributes attrib;
			try
			{
				// try to create background layer
				u.xo.xl.bmzoom = null;
				u.xo.xl.bmorig = null;
				//delete old
				if (System.IO.File.Exists(u.datapath + "/" + u.xo.xl.xname + ".img"))
				{
					System.IO.File.Delete(u.datapath + "/" + u.xo.xl.xname + ".img");
				}
				//copy new file
				attrib = System.IO.File.GetAttributes(a_fn);
				if((attrib | FileAttributes.ReadOnly) != 0)
				{
					System.IO.File.Copy(a_fn,  u.datapath + "/" + u.xo.xl.xname + ".img", true);
					System.IO.File.SetAttributes(u.datapath + "/" + u.xo.xl.xname + ".img", FileAttributes.Normal);
				}
				else
				{
					System.IO.File.Copy(a_fn,  u.datapath + "/" + u.xo.xl.xname + ".img");
				}
				// The background flag has to be on before load_image, which loads the .img named
				// after the layout into the panel.
				u.xo.xl.bg = true;
				//load image
				if (! u.xo.xl.load_image(img_panel))
				{
					img.Invalidate();
					throw new Exception(); // invalid image
				}
				u.xo.xl.bg = true;
			}
			catch (Exception)
			{
				// restore old values
				u.xo.xl.bmorig = bmorig;
				u.xo.xl.bmzoom = bmzoom;
				return false;
			}
			return true;
		}


		//---------------------------------------------------
		// design events

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatches on the button Tag string set in InitializeComponent. The zoom button has
			// no branch here, because its drop-down menu handles the choice.
			if (e.Button.Tag.ToString() == "new")
			{
				layout_new();
			}
			else
				if (e.Button.Tag.ToString() == "load")
			{
				layout_load();
			}
			else
				if (e.Button.Tag.ToString() == "save")
			{
				layout_save();
			}
			else
				if (e.Button.Tag.ToString() == "pointer")
			{
				this.mode = 'N';
				invalidate();
			}
			else
				if (e.Button.Tag.ToString() == "field")
			{
				// Entering an add mode drops the selection so the next press creates an item
				// instead of grabbing one.
				this.mode = 'F';
				unselect();
				invalidate();
			}
			else
				if (e.Button.Tag.ToString() == "label")
			{
				this.mode = 'L';
				unselect();
				invalidate();
			}
			else
				if (e.Button.Tag.ToString() == "print")
			{
				print(false);
			}
			else
				if (e.Button.Tag.ToString() == "preview")
			{
				print_preview();
			}
			else
				if (e.Button.Tag.ToString() == "run")
			{
				save_and_run();
			}
		}


		//------------------------------
		// layout control

		private void layout_new()
		{
			// Asks to save the old layout before it is wiped. A new layout needs both a name and a
			// background: cancelling the name leaves an empty form, and cancelling the image
			// clears the name again.
			check_changes();
			init_form();
			if (! layout_name())
			{
				return;
			}
			if (! background_select())
			{
				init_form(); // back out
			}
		}

		/// <summary>
		/// The layout is cleared before the pick dialog, so cancelling it leaves an empty form, not
		/// the previous layout.
		/// </summary>
		private void layout_load()
		{
			check_changes();
			init_form();
			LoadForm n = new LoadForm();
			n.ShowDialog();
			if(n.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// The background image is loaded only when the layout's bg flag is set; otherwise
				// the canvas stays empty and paints nothing.
				u.load_layout(n.xname);
				if(u.xo.xl.bg)
				{
					// load image file
					if (u.xo.xl.load_image(img_panel))
					{
						img.Invalidate();
					}
				}
			}
		}

		private void layout_save()
		{
			if (u.xo.xl.xname == "")
			{
				u.mb_ok("Please create or load a form");
				return ;
			}
			u.save_layout(u.xo.xl);
			this.changed = false;
		}

		/// <summary>
		/// Asks for an image file and makes it the background, first asking for a layout name if
		/// there is none, because import_image names the copied file after it. Returns true only
		/// when an image was imported.
		/// </summary>
		private bool background_select()
		{
			if (u.xo.xl.xname == "")
			{
				if (! layout_name())
				{
					return false;
				}
			}
			openImageDialog.Multiselect = false;
			openImageDialog.Title = "Select Image file";
			openImageDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF,*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All files (*.*)|*.*";
			if(openImageDialog.ShowDialog() == DialogResult.OK)
			{
				fn = openImageDialog.FileName;
				if (! this.import_image(fn))
				{
					u.mb_ok("'" + fn + "' is not a valid image file");
					// The file dialog can change the process current directory, so each exit path
					// sets it back to the program folder.
					System.Environment.CurrentDirectory = u.exepath;
					return false;
				}
			}
			else
			{
				// cancel
				System.Environment.CurrentDirectory = u.exepath;
				return false;
			}
			this.changed = true;
			invalidate();
			System.Environment.CurrentDirectory = u.exepath;
			return true;
		}


		/// <summary>
		/// Shows the name dialog and stores the result as the layout name; returns false on cancel,
		/// leaving the name unchanged.
		/// </summary>
		private bool layout_name()
		{
			LayoutNameForm n = new LayoutNameForm();
			n.ShowDialog();
			if (n.DialogResult != System.Windows.Forms.DialogResult.OK)
			{
				// cancel
				return false;
			}
			u.xo.xl.xname = n.xname;
			this.changed = true;
			return true;
		}



		//-------------------------------------------------
		// zoom

		private void zoom_menu_Popup(object sender, System.EventArgs e)
		{
		}



		/// <summary>
		/// Picks the zoom button icon for a zoom level; 20 is 100%. For example, 10 (50%) selects
		/// image 8, and any value not listed falls back to image 6.
		/// </summary>
		private void zoom_to_toolbar(int a_zoom)
		{
			int os_n = 6; // default 100%
			switch (a_zoom)
			{
				case 30: 
					os_n = 4;  break;
				case 25: 
					os_n = 5; break;
				case 20: 
					os_n = 6; break;
				case 15: 
					os_n = 7; break;
				case 10: 
					os_n = 8; break;
				case 5: 
					os_n = 9; break;
				case 2: 
					os_n = 10; break;
				default: 
					os_n = 6; break;
			}
			b_zoom.ImageIndex = os_n;
		}

		/// <summary>
		/// Changes the zoom only when a background exists; otherwise only the icon changes and
		/// u.xo.zoom keeps its value. xl.zoom rebuilds the scaled bitmap for the panel.
		/// </summary>
		private void apply_zoom (int a_zoom)
		{
			zoom_to_toolbar(a_zoom);
			//apply
			if (u.xo.xl.bmorig != null)
			{
				u.xo.zoom = a_zoom;
				u.xo.xl.zoom(img_panel);
			}
			invalidate();

		}

		/// <summary>
		/// Menu percentages map to zoom level = percent / 5, so 150% is 30.
		/// </summary>
		private void z_150_Click(object sender, System.EventArgs e)
		{
			apply_zoom(30);
		}

		private void z_125_Click(object sender, System.EventArgs e)
		{
			apply_zoom(25);
		}

		private void z_100_Click(object sender, System.EventArgs e)
		{
			apply_zoom(20);
		}


		private void z_75_Click(object sender, System.EventArgs e)
		{
			apply_zoom(15);
		}

		private void z_50_Click(object sender, System.EventArgs e)
		{
			apply_zoom(10);
		}

		private void z_25_Click(object sender, System.EventArgs e)
		{
			apply_zoom(5);
		}

		private void z_10_Click(object sender, System.EventArgs e)
		{
			apply_zoom(2);
		}


//------------------- MENU -----------------------------

		private void l_load_Click(object sender, System.EventArgs e)
		{
			layout_load();
		}

		private void l_save_Click(object sender, System.EventArgs e)
		{
			layout_save();
		}

		private void l_background_Click(object sender, System.EventArgs e)
		{
			background_select();
		}

		private void l_save_as_Click(object sender, System.EventArgs e)
		{
			// The old name must be captured before layout_name overwrites it, because it locates
			// the existing .img file to copy. Under the same name the image is already in place,
			// and an image of another layout under the new name is overwritten, like its .xml.
			string os_name = u.xo.xl.xname;
			if (! layout_name())
			{
				return;
			}
			// copy image file
			layout_save();
			if (u.xo.xl.bg && string.Compare(os_name, u.xo.xl.xname, true) != 0)
			{
				System.IO.File.Copy(u.datapath + "/" + os_name + ".img", u.datapath + "/" + u.xo.xl.xname + ".img", true);
				System.IO.File.SetAttributes(u.datapath + "/" + u.xo.xl.xname + ".img", FileAttributes.Normal);
			}
			this.changed = false;
		}



		//-------------------------------------------------------------
		// mouse 

		private void img_panel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this.capture = false;
		}

		/// <summary>
		/// Screen points are divided by zoom/20 to get layout units. At zoom 10 (50%), a click at
		/// X=100 gives 100*20/10 = 200. Nothing happens until a layout has both a name and a
		/// background.
		/// </summary>
		private void img_panel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (u.xo.xl.xname == "" || u.xo.xl.bmorig == null)
			{
				return;
			}
			int os_x = e.X * 20 / u.xo.zoom;
			int os_y = e.Y * 20 / u.xo.zoom;
			if (this.mode == 'N')
			{
				// The first item in list order whose check hits wins, so among overlapping items
				// the earlier one is picked.
				foreach(iitem i in u.xo.xl.xitems)
				{
					this.c_type = i.check(os_x, os_y);
					if (this.c_type >= 0)
					{
						// clicked an item
						this.select(i);
						m_x0 = os_x;
						m_y0 = os_y;
						this.capture = true;
						// set adequate cursor 
						if (this.c_type == 1 || this.c_type == 4)
						{
							Cursor.Current = Cursors.SizeNWSE;
						} else if (this.c_type == 2 || this.c_type == 3)
						{
							Cursor.Current = Cursors.SizeNESW;
						} else if (this.c_type == 6 || this.c_type == 8)
						{
							Cursor.Current = Cursors.SizeNS;
						} else if (this.c_type == 5 || this.c_type == 7)
						{
							Cursor.Current = Cursors.SizeWE;
						} else if (this.c_type == 0)
						{
							Cursor.Current = Cursors.Hand;
						} 
						return;
					}
				}
				// not an item, unselect all
				unselect();
			} else if (this.mode == 'L')
			{
				// add new label
				this.xsel = new xlabel();
				Cursor.Current = Cursors.SizeNWSE;
			} else if (this.mode == 'F')
			{
				// add new field
				this.xsel = new xfield();
				Cursor.Current = Cursors.SizeNWSE;
			}
			if (this.mode == 'F' || this.mode == 'L')
			{
				this.xsel.rect = new Rectangle(os_x, os_y, 1, 1);
				m_x0 = os_x;
				m_y0 = os_y;
				// The item joins the layout at once, so it is already in the list while it is
				// being sized.
				u.xo.xl.xitems.Add(this.xsel);
				this.capture = true;
				this.c_type = 1; // size element
			}
		}

		private void img_panel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (u.xo.xl.xname == "" || u.xo.xl.bmorig == null)
			{
				return;
			}
			// capture movement
			if (this.capture)
			{
				// Drag points outside the panel are dropped, not clamped. The item stops at the
				// last point inside until the pointer returns or the button is released.
				if (e.X > 0 && e.Y > 0 &&  (e.X < img_panel.Width)
					&& (e.Y < img_panel.Height))
				{
					// handles movement, but prevent move out of the control
					int os_x = e.X * 20 / u.xo.zoom;
					int os_y = e.Y * 20 / u.xo.zoom;
					do_move(os_x, os_y);
					invalidate();
				}
			} else
			{
				// no capture, display appropriate cursor
				int os_x = e.X * 20 / u.xo.zoom;
				int os_y = e.Y * 20 / u.xo.zoom;
				// Without a drag, hovering in pointer mode only sets the cursor for the first item
				// hit. This also overwrites c_type, which the next press computes again.
				if (this.mode == 'N')
				{
					foreach(iitem i in u.xo.xl.xitems)
					{
						this.c_type = i.check(os_x, os_y);
						if (this.c_type >= 0)
						{
							if (this.c_type == 1 || this.c_type == 4)
							{
								Cursor.Current = Cursors.SizeNWSE;
							} else if (this.c_type == 2 || this.c_type == 3)
							{
								Cursor.Current = Cursors.SizeNESW;
							} else if (this.c_type == 6 || this.c_type == 8)
							{
								Cursor.Current = Cursors.SizeNS;
							} else if (this.c_type == 5 || this.c_type == 7)
							{
								Cursor.Current = Cursors.SizeWE;
							} else if (this.c_type == 0)
							{
								Cursor.Current = Cursors.Hand;
							} 
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the last drag step, ends capture and returns to pointer mode, so each added item
		/// needs another toolbar click. Any release over an active layout marks it changed, even
		/// with no drag.
		/// </summary>
		private void img_panel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (u.xo.xl.xname == "" || u.xo.xl.bmorig == null)
			{
				return;
			}
			if (this.capture)
			{
				int os_x = e.X * 20 / u.xo.zoom;
				int os_y = e.Y * 20 / u.xo.zoom;
				do_move(os_x, os_y);
				invalidate();
				this.capture = false;
				this.mode = 'N';
			}
			this.changed = true;
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Applies the pointer movement since the last point to xsel's rectangle according to
		/// c_type. A resize is skipped on any axis where it would leave a size of 1 or less. For
		/// example, width 10 with a delta of -12 on the east edge gives -2, so the width stays 10.
		/// The last point advances in every case, so the skipped delta is lost.
		/// </summary>
		private void do_move(int x, int y)
		{
			int os_w = x - m_x0;
			int os_h = y - m_y0;
			// Rectangle is a struct, so the change is made on this copy and written back at the
			// end.
			Rectangle rect = this.xsel.rect;
			switch (this.c_type)
			{
				case 0: // move
					rect.X += os_w;
					rect.Y += os_h;
					break;
				case 1: // resize se
					if (rect.Width + os_w > 1)
					{
						rect.Width += os_w;
					}
					if (rect.Height+ os_h > 1)
					{
						rect.Height += os_h;
					}
					break;
				case 2: // resize sw
					// West and north edges move the origin by the delta and shrink the size by the
					// same amount, so the opposite edge stays fixed.
					if (rect.Width - os_w > 1)
					{
						rect.X += os_w;
						rect.Width -= os_w;
					}
					if (rect.Height+ os_h > 1)
					{
						rect.Height+= os_h;
					}
					break;
				case 3: // resize ne
					if (rect.Width + os_w > 1)
					{
						rect.Width += os_w;
					}
					if (rect.Height- os_h > 1)
					{
						rect.Y += os_h;
						rect.Height -= os_h;
					}
					break;
				case 4: // resize nw
					if (rect.Width - os_w > 1)
					{
						rect.X += os_w;
						rect.Width -= os_w;
					}
					if (rect.Height- os_h > 1)
					{
						rect.Y += os_h;
						rect.Height -= os_h;
					}
					break;
				case 5: // resize e
					if (rect.Width + os_w > 1)
					{
						rect.Width += os_w;
					}
					break;
				case 6: // resize s
					if (rect.Height+ os_h > 1)
					{
						rect.Height += os_h;
					}
					break;
				case 7: // resize w
					if (rect.Width - os_w > 1)
					{
						rect.X += os_w;
						rect.Width -= os_w;
					}
					break;
				case 8: // resize n
					if (rect.Height- os_h > 1)
					{
						rect.Y += os_h;
						rect.Height -= os_h;
					}
					break;
				default:
					break;
			}
			this.xsel.rect = rect;
			m_x0 = x;
			m_y0 = y;
		}

		/// <summary>
		/// Keeps the drag target and the property grid on the same item.
		/// </summary>
		private void select(iitem a_item)
		{
			this.xsel = a_item;
			this.pg.SelectedObject = this.xsel;
		}
		private void unselect()
		{
			this.xsel = null;
			this.pg.SelectedObject = u.xo.xl;
		}

		//-------------- PAINT ------------

		private void img_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// No scaled bitmap means no active layout, so nothing is drawn, not even the items.
			if (u.xo.xl.bmzoom == null)
			{
				return; // no background = not active
			}
			Graphics gr = e.Graphics;
			if(u.xo.xl.bmzoom != null && u.xo.xl.bg)
			{
				// draw image
				gr.DrawImageUnscaled(u.xo.xl.bmzoom, 0, 0);
			} else
			{
				// background must be force to white
				gr.Clear(System.Drawing.Color.White);
			}
			foreach(iitem i in u.xo.xl.xitems)
			{
				// Each item draws itself at the current zoom, highlighted when it is the
				// selection.
				i.draw(gr, (i == this.xsel), u.xo.zoom);
			}
		}


		private void invalidate()
		{
			img.Invalidate();
		}

		/// <summary>
		/// Property grid edits change item state directly, so each grid event just repaints the
		/// canvas.
		/// </summary>
		private void property_changed(object sender, KeyEventArgs e)
		{
			img.Invalidate();
		}

		private void property_changed_2(object sender, SelectedGridItemChangedEventArgs e)
		{
			img.Invalidate();
		}

		private void property_changed_3(object sender, PropertyValueChangedEventArgs e)
		{
			img.Invalidate();
		}

		private void e_delete_Click(object sender, System.EventArgs e)
		{
			if (this.xsel != null)
			{
				// Delete works only on the selected item; with nothing selected the key does
				// nothing.
				u.xo.xl.xitems.Remove(this.xsel);
				this.unselect();
				this.invalidate();
				this.changed = true;
			}
		}

		private void f_exit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();		
		}

		private void save_and_run()
		{
			if (u.xo.xl.xname == "")
			{
				u.mb_ok("Please create or load a form");
				return;
			}
			// The viewer reads the saved file, so the layout is written first. It gets the data
			// folder and the layout name as quoted arguments, with quotes stripped from the name
			// so the quoting holds.
			layout_save(); //save before running
			System.Diagnostics.Process.Start(u.exepath + "\\miraformviewlite.exe", "\"" + u.datapath + "\" \"" + u.xo.xl.xname.Replace("\"", "") + "\"");
		}

		private void v_preview_Click(object sender, System.EventArgs e)
		{
			save_and_run();
		}

		private void Miraform_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			check_changes();
		}


		/// <summary>
		/// Only offers to save; declining or cancelling does not stop closing or replacing the
		/// layout.
		/// </summary>
		private void check_changes()
		{
			if (this.changed)
			{
				if (u.mb_ok_cancel("Unsaved changes. Save?"))
				{
					layout_save();
				}
			}
		}


		private void print_preview()
		{
			if (u.xo.xl.xname == "")
			{
				u.mb_ok("Please create or load a form");
				return;
			}
			// The preview dialog shares the layout's print document, so it uses the same page
			// handler and settings as printing.
			xpp n = new xpp();
			//assign print document
			n.ppc.Document = u.xo.xl.pd;			
			n.ShowDialog();
		}
		/// <summary>
		/// The toolbar prints straight to the configured printer; the menu passes true to show the
		/// print dialog first, and cancelling it prints nothing.
		/// </summary>
		private void print(bool a_with_dialog)
		{
			if (u.xo.xl.xname == "")
			{
				u.mb_ok("Please create or load a form");
				return;
			}
			if (a_with_dialog)
			{
				printDialog1 = new PrintDialog();
				printDialog1.Document = u.xo.xl.pd;
				printDialog1.PrinterSettings = u.xo.xl.prs;
				DialogResult os_dr = printDialog1.ShowDialog();
				if (os_dr != DialogResult.OK)
				{
					return;
				}
			}
			u.xo.xl.pd.Print();
		}

		private void p_setup_Click(object sender, System.EventArgs e)
		{
			// The dialog edits the layout's own settings objects, so its changes carry over to
			// later prints and previews.
			pageSetupDialog1 = new PageSetupDialog();
			pageSetupDialog1.PageSettings = u.xo.xl.pgs;
			pageSetupDialog1.PrinterSettings = u.xo.xl.prs;
			pageSetupDialog1.Document = u.xo.xl.pd;
			pageSetupDialog1.ShowNetwork = true;
			pageSetupDialog1.ShowDialog();		
		}

		private void p_preview_Click(object sender, System.EventArgs e)
		{
			print_preview();
		}

		private void p_print_Click(object sender, System.EventArgs e)
		{
			print(true);
		}

		private void m_export_Click(object sender, System.EventArgs e)
		{
			if (u.xo.xl.xname == "")
			{
				u.mb_ok("Please create or load a form");
				return;
			}
			// The chosen file name is used as a folder: it gets the viewer executable, the
			// library, the help page, and the layout saved as layout\layout.xml, all overwriting
			// files already there. The image is copied as layout.img only when the layout has a
			// background.
			ExportDialog.InitialDirectory = @"\";
			ExportDialog.FileName = u.xo.xl.xname;
			ExportDialog.CheckPathExists = true;
			ExportDialog.CheckFileExists = false;
			ExportDialog.AddExtension = false;
			ExportDialog.Title = "Export Runnable Gartalia Form";
			DialogResult os_dr = ExportDialog.ShowDialog();
			if (os_dr == DialogResult.OK)
			{
				string os_fn = ExportDialog.FileName;
				// create accompanying subdirectories
				System.IO.Directory.CreateDirectory(os_fn);
				System.IO.Directory.CreateDirectory(os_fn + @"\layout");
				System.IO.Directory.CreateDirectory(os_fn + @"\help");

				// copy executable
				System.IO.File.Copy(u.exepath + @"\miraformviewlite.exe", os_fn + @"\miraformviewlite.exe", true);
				// copy dll
				System.IO.File.Copy(u.exepath + @"\miraliblite.dll", os_fn + @"\miraliblite.dll", true);
				// copy help file
				System.IO.File.Copy(u.exepath + @"\lite\help\miraformviewerlite.htm", os_fn + @"\help\miraformviewerlite.htm", true);
				// copy layout
				System.IO.File.Copy(u.datapath + "\\" + u.xo.xl.xname + ".xml", os_fn + @"\layout\layout.xml", true);
				// copy image
				if (u.xo.xl.bg)
				{
					System.IO.File.Copy(u.datapath + "\\" + u.xo.xl.xname + ".img", os_fn + @"\layout\layout.img", true);
				}
			}
		}

		private void m_data_Click(object sender, System.EventArgs e)
		{
			DataForm t = new DataForm();
			t.ShowDialog();
		}

		private void h_about_Click(object sender, System.EventArgs e)
		{
			AboutForm n = new AboutForm();
			n.ShowDialog();
		}

		private void h_help_Click(object sender, System.EventArgs e)
		{
			// A failure to open the help page is reported as a message, not thrown.
			string os_fn = u.exepath + @"\help\miraformdesignerlite.htm";
			try
			{
				System.Diagnostics.Process.Start(os_fn);
			}
			catch (Exception)
			{
				u.mb_ok("Cannot find help file " + os_fn);
			}
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			DataForm t = new DataForm();
			t.ShowDialog();		
		}

		private void d_csv_Click(object sender, System.EventArgs e)
		{
			CSVForm t = new CSVForm();
			t.ShowDialog();		
		}

		private void h_upgrade_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.formdesigner.example/products/mfpro.shtml");
		}

		//-----------------------------
		//properties management

		public char mode
		{
			get
			{
				return this.m_mode;
			}
			// Keeps the three tool buttons showing the current mode; 'M' and any other value store
			// the mode and leave the buttons as they were.
			set
			{
				this.m_mode = value;
				switch (this.m_mode)
				{
					case 'N':
						this.b_pointer.Pushed = true;
						this.b_field.Pushed = false;
						this.b_label.Pushed = false;
						break;
					case 'F':
						this.b_pointer.Pushed = false;
						this.b_field.Pushed = true;
						this.b_label.Pushed = false;
						break;
					case 'L':
						this.b_pointer.Pushed = false;
						this.b_field.Pushed = false;
						this.b_label.Pushed = true;
						break;
					case 'M':
						break;
					default:
						break;
				}
			}
		}



	}
}
