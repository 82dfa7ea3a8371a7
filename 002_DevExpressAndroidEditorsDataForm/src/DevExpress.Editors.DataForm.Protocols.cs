/*
 * Lets C# code create and configure a Java object that holds the settings of one collapsible group
 * (header, separator, padding, visibility and collapse state) by calling that Java class through
 * JNI. The wrapper stores no settings of its own: it holds only a JNI handle to the Java object,
 * and every property read or write is a call into Java. The constructors copy their arguments into
 * a stack buffer, ask the runtime to create the Java object, bind the returned reference to this
 * wrapper, and then release any temporary Java references. The static _members table is used by
 * every constructor, property and method. It maps each Java member name and signature to a
 * callable member. A wrapper must have a non-zero handle before any property or method is used.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace DevExpress.Android.Editors.DataForm.Protocols
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']"
	[global::Android.Runtime.Register ("com/devexpress/editors/dataForm/protocols/ExpanderInfo", DoNotGenerateAcw=true)]
	public class ExpanderInfo : global::Java.Lang.Object {
		/// <summary>
		/// Returns the JNI class handle of the bound Java class, read from _members. The new
		/// modifier hides the base Java.Lang.Object member, so code in this type that asks for
		/// class_ref gets this class rather than java.lang.Object. The handle is returned as a raw
		/// value and is not transferred to the caller, so callers must not delete it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared _members table, so base Java.Lang.Object logic resolves methods
		/// against this Java class and not against the base class. The two attributes hide the
		/// property from the debugger and from editor completion; they do not change behavior.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object machinery the Java class this binding level stands for.
		/// It is the same handle that class_ref returns, so the two cannot disagree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the managed type registered in _members, which is typeof(ExpanderInfo) as set
		/// where _members is created. For an instance of a managed subclass, this value stays
		/// ExpanderInfo while GetType() returns the subclass. That difference is what lets the
		/// runtime tell an exact instance from a subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wrapping constructor. It creates no Java object and only binds this wrapper to an
		/// existing reference, for example when GetObject needs a managed wrapper for a handle
		/// returned from Java. transfer tells the base class whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected ExpanderInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ExpanderInfo (string groupName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so Handle is non-zero here only when the
			// runtime has already tied this instance to a Java object before the body runs.
			// Returning early stops a second Java object from being created for the same wrapper.
			// The same guard opens every public constructor below.
			if (Handle != IntPtr.Zero)
				return;

			// Makes a Java copy of groupName and returns a JNI local reference to it. Local
			// references use a limited per-thread table, which is why the finally block frees this
			// one instead of leaving it until the thread returns to Java.
			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				// Argument buffer with exactly one slot for the single String in
				// "(Ljava/lang/String;)V". Because it is stack memory, nothing is allocated on the
				// heap, the buffer is gone when the constructor returns, and the constructor must
				// be marked unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_groupName);
				// Passing this.GetType() rather than typeof(ExpanderInfo) lets a managed subclass
				// get an object of its own Java class. For an exact ExpanderInfo, the matching
				// Java constructor runs here and a local reference to the new object comes back in
				// __r.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				// TransferLocalRef hands the local reference in __r to this wrapper, which keeps
				// its own reference and releases the local one. From this point Handle is
				// non-zero, so later property calls have a target.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature string and argument buffer used
				// in the start call. For a managed subclass, the Java constructor can be deferred
				// until this step. The required order is start, bind handle, finish. Calling
				// finish before SetHandle would leave it without a target object.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even if the Java constructor throws, so the temporary string reference
				// never leaks. If the Java object stores the string, it keeps its own reference to
				// it, so freeing this local one does not affect it.
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Only the String argument needs a JNI local reference. The int argument is copied by
			// value into the buffer and needs no cleanup, so the finally block still frees just
			// this one reference.
			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				// Two slots, in signature order: index 0 for the groupName reference and index 1
				// for separatorColor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;II)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds separatorThickness as a second Java int, giving signature
			// "(Ljava/lang/String;II)V". Both ints have the same type, so swapping separatorColor
			// and separatorThickness at a call site compiles and silently sends each value to the
			// other Java parameter.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				// separatorThickness takes index 2. The slot index must match the parameter's
				// position in the JNI signature, not its position in any other list.
				__args [2] = new JniArgumentValue (separatorThickness);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;II)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;II)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZ)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds the first boolean, isLastRowSeparatorVisible, shown as Z in
			// "(Ljava/lang/String;IIZ)V". The signature string passed to the start and finish
			// calls must stay in step with the buffer: the JNI call does not check the argument
			// types against what was stored in the slots.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				// Four slots: String, int, int, boolean at indices 0 to 3.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				// JniArgumentValue has a bool overload that stores the value as a JNI boolean, so
				// true and false reach Java as the Java boolean values.
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZ)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZ)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds isHeaderVisible as a second Z, giving "(Ljava/lang/String;IIZZ)V". Apart from
			// the buffer size and the signature, the body is the same creation sequence as the
			// constructors above.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				// isHeaderVisible goes to index 4, right after isLastRowSeparatorVisible at index
				// 3. The two booleans are told apart only by their slot positions.
				__args [4] = new JniArgumentValue (isHeaderVisible);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZ)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZ)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds isVisible, giving three booleans in a row ("IIZZZ" after the String). The
			// compiler cannot catch swapped boolean arguments. For example, passing true, false,
			// true where false, true, true was meant still compiles and sets different flags on
			// the Java object.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				// isVisible takes index 5. The buffer has six slots, indices 0 to 5.
				__args [5] = new JniArgumentValue (isVisible);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZ)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZ)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds isCollapsed as the fourth boolean, giving signature
			// "(Ljava/lang/String;IIZZZZ)V" and a seven-slot buffer.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				// isCollapsed at index 6 is the same flag that the Collapsed property reads and
				// writes later through isCollapsed and setCollapsed on the same Java object.
				__args [6] = new JniArgumentValue (isCollapsed);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZ)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=8 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZ)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds isCollapsable as the fifth and last boolean, so indices 3 to 7 all hold
			// booleans. The same flag is exposed afterwards through the Collapsable property.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				// Eight slots. The one string reference is still the only argument that needs
				// cleanup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZ)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZI)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				// headerBackgroundColor goes to index 8, the ninth slot of the nine-slot buffer.
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZI)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZI)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZII)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds headerFontColor as a second trailing int, giving "...ZZZZZII)V". Like the
			// separator pair, these two ints of the same type can be swapped at a call site
			// without any compiler warning.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				// headerFontColor takes index 9; the buffer has ten slots, indices 0 to 9.
				__args [9] = new JniArgumentValue (headerFontColor);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZII)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZII)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=11 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIII)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds contentBackgroundColor as the third trailing int. Slots 8, 9 and 10 then hold
			// header background, header font and content background colors, in that order.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [11];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				// Index 10 is the last slot of the eleven-slot buffer.
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIII)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIII)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=12 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIF)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds headerFontSize as a Java float, the F in "...IIIF)V". C# float and Java float
			// are both 32-bit IEEE 754 values, so a value such as 16.5f arrives unchanged.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [12];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				// JniArgumentValue's float overload places the value in slot 11 as a JNI float,
				// matching the F in the signature.
				__args [11] = new JniArgumentValue (headerFontSize);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIF)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIF)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=13 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds the first object parameter, a Typeface, written in the signature as
			// "Landroid/graphics/Typeface;". Unlike strings, an existing managed wrapper already
			// owns a Java reference, so no temporary reference is created and nothing extra has to
			// be deleted for it.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [13];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				// A null headerFont is sent as IntPtr.Zero, which Java receives as null; otherwise
				// the wrapper's own handle is passed directly.
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				// Keeps the headerFont wrapper reachable until the Java call has finished. Without
				// it, the garbage collector could finalize the wrapper and release its reference
				// while the raw handle copied into slot 12 is still in use.
				GC.KeepAlive (headerFont);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=14 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface'] and parameter[14][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont, string headerText) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds headerText, a second Java String that follows the Typeface. From here on, each
			// constructor creates two temporary string references and frees both of them.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			// headerText gets its own local reference. Slot 13 must hold this reference, not the
			// groupName one; both are Java strings, so a mix-up would not be caught by type.
			IntPtr native_headerText = JNIEnv.NewString (headerText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [14];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				__args [13] = new JniArgumentValue (native_headerText);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				// Frees the second temporary string reference, in the same finally block as the
				// first, so neither leaks when construction throws.
				JNIEnv.DeleteLocalRef (native_headerText);
				GC.KeepAlive (headerFont);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=15 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface'] and parameter[14][@type='java.lang.String'] and parameter[15][@type='android.view.View']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont, string headerText, global::Android.Views.View customHeader) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds customHeader, an Android View passed as "Landroid/view/View;". Like the
			// Typeface, it is passed through its existing handle and kept alive with GC.KeepAlive,
			// not copied or freed.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			IntPtr native_headerText = JNIEnv.NewString (headerText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [15];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				__args [13] = new JniArgumentValue (native_headerText);
				// A null customHeader becomes IntPtr.Zero, so Java receives null for this
				// parameter.
				__args [14] = new JniArgumentValue (customHeader == null ? IntPtr.Zero : customHeader.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				JNIEnv.DeleteLocalRef (native_headerText);
				GC.KeepAlive (headerFont);
				// Protects the customHeader wrapper for the length of the JNI call, for the same
				// reason as headerFont.
				GC.KeepAlive (customHeader);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=16 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface'] and parameter[14][@type='java.lang.String'] and parameter[15][@type='android.view.View'] and parameter[16][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;I)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont, string headerText, global::Android.Views.View customHeader, int editorSpacing) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds editorSpacing as a trailing Java int after the View, giving
			// "...Landroid/view/View;I)V". This makes sixteen arguments, indices 0 to 15.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			IntPtr native_headerText = JNIEnv.NewString (headerText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [16];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				__args [13] = new JniArgumentValue (native_headerText);
				__args [14] = new JniArgumentValue (customHeader == null ? IntPtr.Zero : customHeader.Handle);
				// editorSpacing goes to index 15, the last slot of the sixteen-slot buffer.
				__args [15] = new JniArgumentValue (editorSpacing);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				JNIEnv.DeleteLocalRef (native_headerText);
				GC.KeepAlive (headerFont);
				GC.KeepAlive (customHeader);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=17 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface'] and parameter[14][@type='java.lang.String'] and parameter[15][@type='android.view.View'] and parameter[16][@type='int'] and parameter[17][@type='com.devexpress.editors.model.Thickness']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont, string headerText, global::Android.Views.View customHeader, int editorSpacing, global::DevExpress.Android.Editors.Model.Thickness headerPadding) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Adds headerPadding, a Thickness wrapper sent as
			// "Lcom/devexpress/editors/model/Thickness;". It is passed by handle with a null
			// check, like the other object parameters.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			IntPtr native_headerText = JNIEnv.NewString (headerText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [17];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				__args [13] = new JniArgumentValue (native_headerText);
				__args [14] = new JniArgumentValue (customHeader == null ? IntPtr.Zero : customHeader.Handle);
				__args [15] = new JniArgumentValue (editorSpacing);
				// Passes the Thickness wrapper's handle, or IntPtr.Zero for null. This is the same
				// value the HeaderPadding setter passes on its own.
				__args [16] = new JniArgumentValue ((headerPadding == null) ? IntPtr.Zero : headerPadding.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				JNIEnv.DeleteLocalRef (native_headerText);
				GC.KeepAlive (headerFont);
				GC.KeepAlive (customHeader);
				// Each object parameter gets its own KeepAlive call. Adding another object
				// parameter means adding another call here, or its wrapper may be collected during
				// the JNI call.
				GC.KeepAlive (headerPadding);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/constructor[@name='ExpanderInfo' and count(parameter)=18 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='boolean'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='float'] and parameter[13][@type='android.graphics.Typeface'] and parameter[14][@type='java.lang.String'] and parameter[15][@type='android.view.View'] and parameter[16][@type='int'] and parameter[17][@type='com.devexpress.editors.model.Thickness'] and parameter[18][@type='com.devexpress.editors.model.Thickness']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;Lcom/devexpress/editors/model/Thickness;)V", "")]
		public unsafe ExpanderInfo (string groupName, int separatorColor, int separatorThickness, bool isLastRowSeparatorVisible, bool isHeaderVisible, bool isVisible, bool isCollapsed, bool isCollapsable, int headerBackgroundColor, int headerFontColor, int contentBackgroundColor, float headerFontSize, global::Android.Graphics.Typeface headerFont, string headerText, global::Android.Views.View customHeader, int editorSpacing, global::DevExpress.Android.Editors.Model.Thickness headerPadding, global::DevExpress.Android.Editors.Model.Thickness contentPadding) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Longest constructor, with eighteen arguments. Trace of the signature: String, I, I,
			// Z, Z, Z, Z, Z, I, I, I, F, Typeface, String, View, I, Thickness, Thickness. That is
			// eighteen entries, matching indices 0 to 17 in the buffer below. contentPadding is
			// the second Thickness and takes the final slot.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_groupName = JNIEnv.NewString (groupName);
			IntPtr native_headerText = JNIEnv.NewString (headerText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [18];
				__args [0] = new JniArgumentValue (native_groupName);
				__args [1] = new JniArgumentValue (separatorColor);
				__args [2] = new JniArgumentValue (separatorThickness);
				__args [3] = new JniArgumentValue (isLastRowSeparatorVisible);
				__args [4] = new JniArgumentValue (isHeaderVisible);
				__args [5] = new JniArgumentValue (isVisible);
				__args [6] = new JniArgumentValue (isCollapsed);
				__args [7] = new JniArgumentValue (isCollapsable);
				__args [8] = new JniArgumentValue (headerBackgroundColor);
				__args [9] = new JniArgumentValue (headerFontColor);
				__args [10] = new JniArgumentValue (contentBackgroundColor);
				__args [11] = new JniArgumentValue (headerFontSize);
				__args [12] = new JniArgumentValue (headerFont == null ? IntPtr.Zero : headerFont.Handle);
				__args [13] = new JniArgumentValue (native_headerText);
				__args [14] = new JniArgumentValue (customHeader == null ? IntPtr.Zero : customHeader.Handle);
				__args [15] = new JniArgumentValue (editorSpacing);
				__args [16] = new JniArgumentValue ((headerPadding == null) ? IntPtr.Zero : headerPadding.Handle);
				// contentPadding goes to index 17. This is the same kind of value the
				// ContentPadding setter passes later.
				__args [17] = new JniArgumentValue ((contentPadding == null) ? IntPtr.Zero : contentPadding.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;Lcom/devexpress/editors/model/Thickness;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IIZZZZZIIIFLandroid/graphics/Typeface;Ljava/lang/String;Landroid/view/View;ILcom/devexpress/editors/model/Thickness;Lcom/devexpress/editors/model/Thickness;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_groupName);
				JNIEnv.DeleteLocalRef (native_headerText);
				GC.KeepAlive (headerFont);
				GC.KeepAlive (customHeader);
				GC.KeepAlive (headerPadding);
				// Four object arguments are now guarded: the Typeface, the View and both Thickness
				// wrappers. The two temporary strings are freed just above.
				GC.KeepAlive (contentPadding);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='isCollapsable' and count(parameter)=0]"
		public unsafe bool Collapsable {
			// Reads the flag through Java's isCollapsable each time; nothing is cached in managed
			// code, so the value always reflects the current state of the Java object.
			[global::Android.Runtime.Register ("isCollapsable", "()Z", "")]
			get {
				const string __id = "isCollapsable.()Z";
				// Passes null as the argument pointer because the Java method takes no parameters.
				// The key __id combines the method name and JNI signature, which _members uses to
				// find the method. The call is made non-virtually against this class's Java
				// implementation.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setCollapsable", "(Z)V", "")]
			set {
				const string __id = "setCollapsable.(Z)V";
				// One slot for the single boolean argument of setCollapsable; no temporary
				// references are involved, so no cleanup block is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='isCollapsed' and count(parameter)=0]"
		public unsafe bool Collapsed {
			[global::Android.Runtime.Register ("isCollapsed", "()Z", "")]
			get {
				const string __id = "isCollapsed.()Z";
				// Reads the collapse state from Java on every access. Reading it twice can give
				// two different values if something on the Java side changed it in between.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setCollapsed", "(Z)V", "")]
			set {
				const string __id = "setCollapsed.(Z)V";
				// Writes the new collapse flag through setCollapsed. This setter adds no range or
				// state checks of its own; any checks happen in the Java method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentBackgroundColor' and count(parameter)=0]"
		public unsafe int ContentBackgroundColor {
			[global::Android.Runtime.Register ("getContentBackgroundColor", "()I", "")]
			get {
				const string __id = "getContentBackgroundColor.()I";
				// Returns the Java int unchanged as a C# int, including negative values such as
				// -13408615.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setContentBackgroundColor", "(I)V", "")]
			set {
				const string __id = "setContentBackgroundColor.(I)V";
				// Single int slot for setContentBackgroundColor's (I)V signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentPadding' and count(parameter)=0]"
		public unsafe global::DevExpress.Android.Editors.Model.Thickness ContentPadding {
			[global::Android.Runtime.Register ("getContentPadding", "()Lcom/devexpress/editors/model/Thickness;", "")]
			get {
				const string __id = "getContentPadding.()Lcom/devexpress/editors/model/Thickness;";
				// Wraps the returned Java Thickness. GetObject reuses a wrapper already bound to
				// that Java object or creates one through the wrapping constructor, takes over the
				// local reference, and returns null when Java returns null.
				return global::Java.Lang.Object.GetObject<global::DevExpress.Android.Editors.Model.Thickness> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setContentPadding", "(Lcom/devexpress/editors/model/Thickness;)V", "")]
			set {
				const string __id = "setContentPadding.(Lcom/devexpress/editors/model/Thickness;)V";
				// The try/finally exists only for GC.KeepAlive, because the argument is an
				// existing wrapper and no temporary reference is created.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null sends Java null. A non-null Thickness is passed by its handle, so this
					// call does not copy the Java object: Java receives the same object the
					// wrapper points to.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentPaddingBottom' and count(parameter)=0]"
		public unsafe int ContentPaddingBottom {
			[global::Android.Runtime.Register ("getContentPaddingBottom", "()I", "")]
			get {
				const string __id = "getContentPaddingBottom.()I";
				// Read-only in this wrapper. Content padding can be written here only through the
				// ContentPadding setter or SetContentPadding. Each read of this property is a
				// separate Java call.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentPaddingLeft' and count(parameter)=0]"
		public unsafe int ContentPaddingLeft {
			[global::Android.Runtime.Register ("getContentPaddingLeft", "()I", "")]
			get {
				const string __id = "getContentPaddingLeft.()I";
				// Read-only Java getter for the left content padding as an int. The four side
				// getters are separate calls, so reading all four makes four JNI round trips.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentPaddingRight' and count(parameter)=0]"
		public unsafe int ContentPaddingRight {
			[global::Android.Runtime.Register ("getContentPaddingRight", "()I", "")]
			get {
				const string __id = "getContentPaddingRight.()I";
				// Read-only right-side content padding, fetched from Java on each access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getContentPaddingTop' and count(parameter)=0]"
		public unsafe int ContentPaddingTop {
			[global::Android.Runtime.Register ("getContentPaddingTop", "()I", "")]
			get {
				const string __id = "getContentPaddingTop.()I";
				// Read-only top-side content padding, fetched from Java on each access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getCustomHeader' and count(parameter)=0]"
		public unsafe global::Android.Views.View CustomHeader {
			[global::Android.Runtime.Register ("getCustomHeader", "()Landroid/view/View;", "")]
			get {
				const string __id = "getCustomHeader.()Landroid/view/View;";
				// Returns the Java View as a managed wrapper, or null when Java returns null. A
				// View that the managed side already wrapped comes back as the same wrapper
				// object.
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setCustomHeader", "(Landroid/view/View;)V", "")]
			set {
				const string __id = "setCustomHeader.(Landroid/view/View;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passes the View's handle, or Java null when value is null. The finally block
					// below keeps value alive until the call returns.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getEditorSpacing' and count(parameter)=0]"
		public unsafe int EditorSpacing {
			[global::Android.Runtime.Register ("getEditorSpacing", "()I", "")]
			get {
				const string __id = "getEditorSpacing.()I";
				// Returns the editor spacing int from Java; this is the value supplied as
				// editorSpacing by the sixteen-argument and longer constructors.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setEditorSpacing", "(I)V", "")]
			set {
				const string __id = "setEditorSpacing.(I)V";
				// One int slot for setEditorSpacing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getGroupName' and count(parameter)=0]"
		public unsafe string GroupName {
			// Read-only here: groupName can be supplied only through a constructor, so a group's
			// name cannot be changed from this wrapper after creation.
			[global::Android.Runtime.Register ("getGroupName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getGroupName.()Ljava/lang/String;";
				// GetString turns the returned Java string into a C# string. With TransferLocalRef
				// it also takes over and releases the local reference that the JNI call produced.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderBackgroundColor' and count(parameter)=0]"
		public unsafe int HeaderBackgroundColor {
			[global::Android.Runtime.Register ("getHeaderBackgroundColor", "()I", "")]
			get {
				const string __id = "getHeaderBackgroundColor.()I";
				// Fetches the header background color int from Java on every access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setHeaderBackgroundColor", "(I)V", "")]
			set {
				const string __id = "setHeaderBackgroundColor.(I)V";
				// One int slot for setHeaderBackgroundColor's (I)V signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderFont' and count(parameter)=0]"
		public unsafe global::Android.Graphics.Typeface HeaderFont {
			[global::Android.Runtime.Register ("getHeaderFont", "()Landroid/graphics/Typeface;", "")]
			get {
				const string __id = "getHeaderFont.()Landroid/graphics/Typeface;";
				// Returns the Typeface wrapper for the Java object's header font, reusing an
				// existing wrapper when one is bound to that Java object.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setHeaderFont", "(Landroid/graphics/Typeface;)V", "")]
			set {
				const string __id = "setHeaderFont.(Landroid/graphics/Typeface;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null sends Java null. Otherwise the Typeface's handle is passed without
					// creating a temporary reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the Typeface wrapper alive until setHeaderFont returns, so its handle
					// stays valid during the call.
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderFontColor' and count(parameter)=0]"
		public unsafe int HeaderFontColor {
			[global::Android.Runtime.Register ("getHeaderFontColor", "()I", "")]
			get {
				const string __id = "getHeaderFontColor.()I";
				// Returns the header font color int from Java.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setHeaderFontColor", "(I)V", "")]
			set {
				const string __id = "setHeaderFontColor.(I)V";
				// One int slot for setHeaderFontColor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderFontSize' and count(parameter)=0]"
		public unsafe float HeaderFontSize {
			[global::Android.Runtime.Register ("getHeaderFontSize", "()F", "")]
			get {
				const string __id = "getHeaderFontSize.()F";
				// Uses the single-precision call because the signature's return type is F, a
				// 32-bit float, which maps directly to C# float.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setHeaderFontSize", "(F)V", "")]
			set {
				const string __id = "setHeaderFontSize.(F)V";
				// JniArgumentValue's float overload matches the F parameter in "(F)V".
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderPadding' and count(parameter)=0]"
		public unsafe global::DevExpress.Android.Editors.Model.Thickness HeaderPadding {
			[global::Android.Runtime.Register ("getHeaderPadding", "()Lcom/devexpress/editors/model/Thickness;", "")]
			get {
				const string __id = "getHeaderPadding.()Lcom/devexpress/editors/model/Thickness;";
				// Same wrapping rules as ContentPadding: existing wrappers are reused, and null
				// stays null.
				return global::Java.Lang.Object.GetObject<global::DevExpress.Android.Editors.Model.Thickness> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setHeaderPadding", "(Lcom/devexpress/editors/model/Thickness;)V", "")]
			set {
				const string __id = "setHeaderPadding.(Lcom/devexpress/editors/model/Thickness;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passes the Thickness by handle; Java receives the same object the wrapper
					// points to, not a copy.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the Thickness wrapper alive for the duration of the call.
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderPaddingBottom' and count(parameter)=0]"
		public unsafe int HeaderPaddingBottom {
			[global::Android.Runtime.Register ("getHeaderPaddingBottom", "()I", "")]
			get {
				const string __id = "getHeaderPaddingBottom.()I";
				// Read-only bottom header padding. Header padding is written only through the
				// HeaderPadding setter or SetHeaderPadding.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderPaddingLeft' and count(parameter)=0]"
		public unsafe int HeaderPaddingLeft {
			[global::Android.Runtime.Register ("getHeaderPaddingLeft", "()I", "")]
			get {
				const string __id = "getHeaderPaddingLeft.()I";
				// Read-only left header padding, fetched from Java on each access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderPaddingRight' and count(parameter)=0]"
		public unsafe int HeaderPaddingRight {
			[global::Android.Runtime.Register ("getHeaderPaddingRight", "()I", "")]
			get {
				const string __id = "getHeaderPaddingRight.()I";
				// Read-only right header padding, fetched from Java on each access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderPaddingTop' and count(parameter)=0]"
		public unsafe int HeaderPaddingTop {
			[global::Android.Runtime.Register ("getHeaderPaddingTop", "()I", "")]
			get {
				const string __id = "getHeaderPaddingTop.()I";
				// Read-only top header padding, fetched from Java on each access.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getHeaderText' and count(parameter)=0]"
		public unsafe string HeaderText {
			[global::Android.Runtime.Register ("getHeaderText", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getHeaderText.()Ljava/lang/String;";
				// Converts the Java header string to a C# string and releases the returned local
				// reference as part of the conversion.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setHeaderText", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setHeaderText.(Ljava/lang/String;)V";
				// Unlike the object-valued setters, a string needs a new Java string, so this
				// creates a temporary local reference that must be deleted afterwards.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// Frees the temporary string reference whether or not setHeaderText throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='isHeaderVisible' and count(parameter)=0]"
		public unsafe bool HeaderVisible {
			[global::Android.Runtime.Register ("isHeaderVisible", "()Z", "")]
			get {
				const string __id = "isHeaderVisible.()Z";
				// Reads the header visibility flag from Java on each access; it is the same flag
				// passed as isHeaderVisible to the longer constructors.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setHeaderVisible", "(Z)V", "")]
			set {
				const string __id = "setHeaderVisible.(Z)V";
				// One boolean slot for setHeaderVisible.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='isLastRowSeparatorVisible' and count(parameter)=0]"
		public unsafe bool LastRowSeparatorVisible {
			[global::Android.Runtime.Register ("isLastRowSeparatorVisible", "()Z", "")]
			get {
				const string __id = "isLastRowSeparatorVisible.()Z";
				// Reads from Java whether the last row's separator is shown; the constructors
				// supply this flag at index 3.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setLastRowSeparatorVisible", "(Z)V", "")]
			set {
				const string __id = "setLastRowSeparatorVisible.(Z)V";
				// One boolean slot for setLastRowSeparatorVisible.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getSeparatorColor' and count(parameter)=0]"
		public unsafe int SeparatorColor {
			[global::Android.Runtime.Register ("getSeparatorColor", "()I", "")]
			get {
				const string __id = "getSeparatorColor.()I";
				// Returns the separator color int exactly as Java stores it.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setSeparatorColor", "(I)V", "")]
			set {
				const string __id = "setSeparatorColor.(I)V";
				// One int slot for setSeparatorColor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='getSeparatorThickness' and count(parameter)=0]"
		public unsafe int SeparatorThickness {
			[global::Android.Runtime.Register ("getSeparatorThickness", "()I", "")]
			get {
				const string __id = "getSeparatorThickness.()I";
				// Returns the separator thickness as an int from Java. Values are not
				// range-checked on either the read or the write side of this wrapper.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setSeparatorThickness", "(I)V", "")]
			set {
				const string __id = "setSeparatorThickness.(I)V";
				// One int slot for setSeparatorThickness.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='isVisible' and count(parameter)=0]"
		public unsafe bool Visible {
			[global::Android.Runtime.Register ("isVisible", "()Z", "")]
			get {
				const string __id = "isVisible.()Z";
				// Reads the group's visibility flag from Java on each access; it is the isVisible
				// constructor argument at index 5.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setVisible", "(Z)V", "")]
			set {
				const string __id = "setVisible.(Z)V";
				// One boolean slot for setVisible.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='setContentPadding' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("setContentPadding", "(IIII)V", "")]
		public unsafe void SetContentPadding (int left, int top, int right, int bottom)
		{
			// This Java setContentPadding overload takes four ints, so its key
			// "setContentPadding.(IIII)V" differs from the Thickness setter's key only by
			// signature. The signature is what selects the right overload. Arguments go in order
			// left, top, right, bottom. For example, SetContentPadding(8, 4, 8, 4) fills slots 0
			// to 3 with 8, 4, 8 and 4.
			const string __id = "setContentPadding.(IIII)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (left);
			__args [1] = new JniArgumentValue (top);
			__args [2] = new JniArgumentValue (right);
			__args [3] = new JniArgumentValue (bottom);
			// No objects or strings are passed, so there is nothing to free and nothing to keep
			// alive after the call.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devexpress.editors.dataForm.protocols']/class[@name='ExpanderInfo']/method[@name='setHeaderPadding' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("setHeaderPadding", "(IIII)V", "")]
		public unsafe void SetHeaderPadding (int left, int top, int right, int bottom)
		{
			// Header counterpart of SetContentPadding, selected by "setHeaderPadding.(IIII)V" and
			// not the Thickness overload. Slot order is the same: left, top, right, bottom. For
			// example, SetHeaderPadding(0, 12, 0, 12) sends 0, 12, 0 and 12.
			const string __id = "setHeaderPadding.(IIII)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (left);
			__args [1] = new JniArgumentValue (top);
			__args [2] = new JniArgumentValue (right);
			__args [3] = new JniArgumentValue (bottom);
			// Plain int arguments only, so this call needs no cleanup.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// One static table shared by every instance. It is created from the Java class name in JNI
		/// slash form and the managed type. Every constructor, property and method above looks up
		/// its Java member through it, and class_ref, ThresholdClass and ThresholdType all read
		/// from it. As a static readonly field, it is initialized before any instance or static
		/// member uses it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/editors/dataForm/protocols/ExpanderInfo", typeof (ExpanderInfo));
	}
}
