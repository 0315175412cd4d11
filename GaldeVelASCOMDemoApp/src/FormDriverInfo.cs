using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GaldeVel.ASCOMDemoApp
{
	//-------------------------------------------------------------
	// Class definition for FormDriverInfo
	//-------------------------------------------------------------
	public class FormDriverInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listDescriptiveText;
		private System.Windows.Forms.ListBox listCapabilities;
		private System.Windows.Forms.Label labelDescriptiveText;
		private System.Windows.Forms.Label labelCapabilities;
		private System.Windows.Forms.LinkLabel linkGaldeVel;
		private System.ComponentModel.Container components = null;
		private ASCOM.Standards.IASCOMDriver theDriver;

		//-------------------------------------------------------------
		// Constructor
		//-------------------------------------------------------------
		public FormDriverInfo(ASCOM.Standards.IASCOMDriver objDriver)
		{
			InitializeComponent();

			this.theDriver = objDriver;
			// DeviceID is read outside any try block, so an exception from it reaches the caller.
			this.Text = string.Format("Driver Information for {0}", theDriver.DeviceID);

			//
			// Update the driver capabilities list
			//
			ArrayList listCaps = new ArrayList(listCapabilities.Items);
			// The item strings set in the designer act as the property names to query. They are
			// copied before the list is cleared, then replaced by "Name = value" lines.
			listCapabilities.Items.Clear();
			listCapabilities.Items.AddRange(this.PopulateDriverProperties(listCaps).ToArray());

			//
			// Update the driver descriptive text list
			//
			ArrayList listDescText = new ArrayList(listDescriptiveText.Items);
			listDescriptiveText.Items.Clear();
			listDescriptiveText.Items.AddRange(this.PopulateDriverProperties(listDescText).ToArray());

		}

		//-------------------------------------------------------------
		// Clean up any resources being used
		//-------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//-------------------------------------------------------------
		// Component Designer generated code
		//-------------------------------------------------------------
		private void InitializeComponent()
		{
			this.listDescriptiveText = new System.Windows.Forms.ListBox();
			this.listCapabilities = new System.Windows.Forms.ListBox();
			this.labelDescriptiveText = new System.Windows.Forms.Label();
			this.labelCapabilities = new System.Windows.Forms.Label();
			this.linkGaldeVel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// listDescriptiveText
			// 
			this.listDescriptiveText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listDescriptiveText.Items.AddRange(new object[] {
																	  "Name",
																	  "Description",
																	  "InterfaceVersion"});
			this.listDescriptiveText.Location = new System.Drawing.Point(16, 40);
			this.listDescriptiveText.Name = "listDescriptiveText";
			this.listDescriptiveText.Size = new System.Drawing.Size(368, 56);
			this.listDescriptiveText.TabIndex = 5;
			// 
			// listCapabilities
			// 
			this.listCapabilities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listCapabilities.Items.AddRange(new object[] {
																   "Absolute",
																   "CanFindHome",
																   "CanFindHome",
																   "CanPark",
																   "CanPulseGuide",
																   "CanSetAltitude",
																   "CanSetAzimuth",
																   "CanSetPark",
																   "CanSetShutter",
																   "CanSetTracking",
																   "CanSlave",
																   "CanSlew",
																   "CanSlewAsync",
																   "CanSync",
																   "CanSyncAzimuth",
																   "CanUnpark",
																   "TempCompAvailable"});
			this.listCapabilities.Location = new System.Drawing.Point(16, 136);
			this.listCapabilities.Name = "listCapabilities";
			this.listCapabilities.Size = new System.Drawing.Size(368, 160);
			this.listCapabilities.Sorted = true;
			this.listCapabilities.TabIndex = 5;
			// 
			// labelDescriptiveText
			// 
			this.labelDescriptiveText.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDescriptiveText.ForeColor = System.Drawing.Color.DarkRed;
			this.labelDescriptiveText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelDescriptiveText.Location = new System.Drawing.Point(8, 8);
			this.labelDescriptiveText.Name = "labelDescriptiveText";
			this.labelDescriptiveText.Size = new System.Drawing.Size(200, 24);
			this.labelDescriptiveText.TabIndex = 3;
			this.labelDescriptiveText.Text = "Descriptive text";
			this.labelDescriptiveText.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelCapabilities
			// 
			this.labelCapabilities.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCapabilities.ForeColor = System.Drawing.Color.DarkRed;
			this.labelCapabilities.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCapabilities.Location = new System.Drawing.Point(8, 104);
			this.labelCapabilities.Name = "labelCapabilities";
			this.labelCapabilities.Size = new System.Drawing.Size(200, 24);
			this.labelCapabilities.TabIndex = 3;
			this.labelCapabilities.Text = "Driver Capabilities";
			this.labelCapabilities.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// linkGaldeVel
			// 
			this.linkGaldeVel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkGaldeVel.CausesValidation = false;
			this.linkGaldeVel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkGaldeVel.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkGaldeVel.ForeColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkGaldeVel.LinkColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.Location = new System.Drawing.Point(232, 304);
			this.linkGaldeVel.Name = "linkGaldeVel";
			this.linkGaldeVel.Size = new System.Drawing.Size(184, 24);
			this.linkGaldeVel.TabIndex = 10;
			this.linkGaldeVel.TabStop = true;
			this.linkGaldeVel.Text = "Blue Heron Labs";
			this.linkGaldeVel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.linkGaldeVel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGaldeVel_LinkClicked);
			// 
			// FormDriverInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 326);
			this.Controls.Add(this.linkGaldeVel);
			this.Controls.Add(this.listDescriptiveText);
			this.Controls.Add(this.listCapabilities);
			this.Controls.Add(this.labelDescriptiveText);
			this.Controls.Add(this.labelCapabilities);
			this.Name = "FormDriverInfo";
			this.Text = "Driver Information for {0}";
			this.ResumeLayout(false);

		}

		//-------------------------------------------------------------
		// Driver method to retrieve the required properties
		//-------------------------------------------------------------
		private ArrayList PopulateDriverProperties(ArrayList listProperties)
		{
			// Finds public getter methods on the driver's runtime type whose name after "get_"
			// matches a list entry exactly, with case-sensitive string equality. Lines come out in
			// the driver's method order, and a name listed twice still gives only one line,
			// because each getter is visited once.
			string strProperty;						// Driver property name
			string strText;							// Combined name+value of the driver property
			object oValue;							// Return value from driver
			ArrayList listDriverProperties;			// Combined name + value list to return for display by calling method
			System.Type typeDriver;					// Type information of the driver object
			System.Reflection.MethodInfo[] methods;	// Set of methods supported by the driver
			string strMethodName;					// Getter method name

			//
			// Allocate the return list with the requested capacity.
			// This list may be longer than it needs to be if duplicate case-insensitive property names exist.
			//
			listDriverProperties = new ArrayList(listProperties.Count);

			//
			// Extract the methods available on the driver
			//
			typeDriver = theDriver.GetType();
			methods = typeDriver.GetMethods();

			//
			// Get each method supported by the driver
			//
			foreach (System.Reflection.MethodInfo method in methods)
			{
				// Any exception drops only the current property. This covers a throwing getter, a
				// getter that needs arguments, and a null value, where ToString throws.
				try
				{
					//
					// Attempt to obtain the method name
					//
					strMethodName = method.Name;

					//
					// Process get_ methods
					//
					if (strMethodName.StartsWith("get_"))
					{
						//
						// Extract just the property name
						//
						strProperty = strMethodName.Remove(0, 4);

						//
						// If this property is in the list, get its value
						//
						if (listProperties.Contains(strProperty))
						{
							//
							// Get the value of the property
							//
							oValue = method.Invoke(theDriver, null);

							//
							// Format the return message and add it to the list
							//
							strText = string.Format("{0} = {1}", strProperty, oValue.ToString());
							listDriverProperties.Add(strText);

						}

					}

				}
				catch 
				{
					//
					// Ignore any errors we encounter
					// Some capability or text values may not be available and throw an error
					//
				}

			}

			//
			// Return a list of property names and values
			//
			if (listDriverProperties.Count==0)
			{
				// Keeps the list box from showing empty.
				listDriverProperties.Add("No properties available");
			}
			
			return listDriverProperties;
		}

		//-------------------------------------------------------------
		// Display the web site
		//-------------------------------------------------------------
		private void linkGaldeVel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://blueheron.example");
		}
	}
}
