/*
 * Serves text and an icon from one embedded resource set through a single ResourceManager, which
 * is built on first use and then kept in a static field. Every getter goes through
 * GetResourceManager. It passes the resource name that StringResources.Lookup returns for the
 * getter's own integer, along with the culture held in resourceCulture. SetCulture changes that
 * culture for all later getter calls. While it is null, ResourceManager uses the calling thread's
 * current UI culture. Both fields are static, so every caller in the program shares one manager
 * and one culture.
 */
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Runtime.Versioning;

/// <summary>
/// DebuggerNonUserCode makes the debugger step over these members by default, so stepping into a
/// getter does not stop inside this class.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
internal sealed class Resources2 {
	/// <summary>
	/// Null until the first GetResourceManager call. After that, every getter reuses this same
	/// instance rather than building a new manager.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceManager;
	/// <summary>
	/// Culture passed to every lookup. It starts as null, which ResourceManager treats as the
	/// current thread's UI culture, and only SetCulture changes it.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;
	/// <summary>
	/// The constructor sets nothing. Every member of the class is static and works without an
	/// instance.
	/// </summary>
	internal Resources2() {
	}
	/// <summary>
	/// Returns the shared manager and builds it on the first call. The base name comes from
	/// StringResources.Lookup, and resources are searched in the assembly that defines this class
	/// and in its satellite assemblies for other cultures.
	/// </summary>
	internal static global::System.Resources.ResourceManager GetResourceManager() {
		// ReferenceEquals tests for null directly, without going through any overloaded equality
		// operator.
		if (object.ReferenceEquals(resourceManager, null)) {
			// A null base name throws ArgumentNullException here. A non-null name that matches no
			// embedded resource still succeeds at this point, and the failure shows up later as a
			// MissingManifestResourceException from the first GetString or GetObject.
			var temp = new global::System.Resources.ResourceManager(StringResources.Lookup(1478160696), typeof(Resources2).Assembly);
			resourceManager = temp;
		}
		return resourceManager;
	}
	/// <summary>
	/// Returns the culture that all getters currently use. Null means each call follows the calling
	/// thread's current UI culture.
	/// </summary>
	internal static global::System.Globalization.CultureInfo GetCulture() {
		return resourceCulture;
	}
	/// <summary>
	/// Sets the culture for every later getter call across the whole program, since the field is
	/// static. Passing null goes back to following the calling thread's current UI culture.
	/// </summary>
	internal static void SetCulture(global::System.Globalization.CultureInfo value) {
		resourceCulture = value;
	}
	/// <summary>
	/// Fetches the named object for the chosen culture and casts it to Icon. A missing entry gives
	/// null, which the cast passes through unchanged. An entry of any other type throws
	/// InvalidCastException.
	/// </summary>
	internal static global::System.Drawing.Icon GetIcon() {
		// GetObject walks the culture fallback chain from the requested culture toward the neutral
		// resources and returns the first match it finds.
		var obj = GetResourceManager().GetObject(StringResources.Lookup(1478156985), resourceCulture);
		return ((global::System.Drawing.Icon)(obj));
	}
	/// <summary>
	/// Each GetResourceTextNNN below has the same shape. It resolves its own fixed integer through
	/// StringResources.Lookup to get the resource name, then asks the shared manager for that
	/// string in resourceCulture. This class does not store the returned text, so every call
	/// repeats both steps and reflects any SetCulture made since the previous call.
	/// </summary>
	internal static string GetResourceText001() {
		// GetString returns null when no culture in the fallback chain has this name. It throws
		// InvalidOperationException when the entry exists but holds a value that is not a string.
		return GetResourceManager().GetString(StringResources.Lookup(1478160653), resourceCulture);
	}
	internal static string GetResourceText002() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160891), resourceCulture);
	}
	internal static string GetResourceText003() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160855), resourceCulture);
	}
	internal static string GetResourceText004() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160822), resourceCulture);
	}
	internal static string GetResourceText005() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160785), resourceCulture);
	}
	internal static string GetResourceText006() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160500), resourceCulture);
	}
	internal static string GetResourceText007() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160468), resourceCulture);
	}
	internal static string GetResourceText008() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160451), resourceCulture);
	}
	internal static string GetResourceText009() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160426), resourceCulture);
	}
	/// <summary>
	/// Results depend on the culture at call time. While resourceCulture is null, two threads with
	/// different UI cultures can get different text from this same getter.
	/// </summary>
	internal static string GetResourceText010() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160401), resourceCulture);
	}
	internal static string GetResourceText011() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160629), resourceCulture);
	}
	internal static string GetResourceText012() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160592), resourceCulture);
	}
	internal static string GetResourceText013() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160560), resourceCulture);
	}
	internal static string GetResourceText014() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160534), resourceCulture);
	}
	internal static string GetResourceText015() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161265), resourceCulture);
	}
	internal static string GetResourceText016() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161246), resourceCulture);
	}
	internal static string GetResourceText017() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161212), resourceCulture);
	}
	internal static string GetResourceText018() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161182), resourceCulture);
	}
	internal static string GetResourceText019() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161407), resourceCulture);
	}
	internal static string GetResourceText020() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161372), resourceCulture);
	}
	internal static string GetResourceText021() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161336), resourceCulture);
	}
	internal static string GetResourceText022() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161307), resourceCulture);
	}
	internal static string GetResourceText023() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161008), resourceCulture);
	}
	internal static string GetResourceText024() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160990), resourceCulture);
	}
	internal static string GetResourceText025() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160959), resourceCulture);
	}
	internal static string GetResourceText026() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160924), resourceCulture);
	}
	internal static string GetResourceText027() {
		return GetResourceManager().GetString(StringResources.Lookup(1478160896), resourceCulture);
	}
	internal static string GetResourceText028() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161127), resourceCulture);
	}
	internal static string GetResourceText029() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161096), resourceCulture);
	}
	internal static string GetResourceText030() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161067), resourceCulture);
	}
	internal static string GetResourceText031() {
		return GetResourceManager().GetString(StringResources.Lookup(1478161038), resourceCulture);
	}
	/// <summary>
	/// None of the getters substitutes a default, so callers that format or display these strings
	/// must allow for null when a resource is absent.
	/// </summary>
	internal static string GetResourceText032() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163822), resourceCulture);
	}
	internal static string GetResourceText033() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163785), resourceCulture);
	}
	internal static string GetResourceText034() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163758), resourceCulture);
	}
	internal static string GetResourceText035() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163730), resourceCulture);
	}
	internal static string GetResourceText036() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163951), resourceCulture);
	}
	internal static string GetResourceText037() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163922), resourceCulture);
	}
	internal static string GetResourceText038() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163899), resourceCulture);
	}
	internal static string GetResourceText039() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163870), resourceCulture);
	}
	internal static string GetResourceText040() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163581), resourceCulture);
	}
	internal static string GetResourceText041() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163557), resourceCulture);
	}
	internal static string GetResourceText042() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163536), resourceCulture);
	}
	internal static string GetResourceText043() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163512), resourceCulture);
	}
	internal static string GetResourceText044() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163489), resourceCulture);
	}
	internal static string GetResourceText045() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163474), resourceCulture);
	}
	internal static string GetResourceText046() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163698), resourceCulture);
	}
	internal static string GetResourceText047() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163661), resourceCulture);
	}
	internal static string GetResourceText048() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163638), resourceCulture);
	}
	internal static string GetResourceText049() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163614), resourceCulture);
	}
	/// <summary>
	/// Changing the integer here changes only which resource name this getter asks for. The
	/// method's name, signature and callers stay the same.
	/// </summary>
	internal static string GetResourceText050() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164350), resourceCulture);
	}
	internal static string GetResourceText051() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164320), resourceCulture);
	}
	internal static string GetResourceText052() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164294), resourceCulture);
	}
	internal static string GetResourceText053() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164270), resourceCulture);
	}
	internal static string GetResourceText054() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164236), resourceCulture);
	}
	internal static string GetResourceText055() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164468), resourceCulture);
	}
	internal static string GetResourceText056() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164448), resourceCulture);
	}
	internal static string GetResourceText057() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164425), resourceCulture);
	}
	internal static string GetResourceText058() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164396), resourceCulture);
	}
	internal static string GetResourceText059() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164367), resourceCulture);
	}
	internal static string GetResourceText060() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164076), resourceCulture);
	}
	internal static string GetResourceText061() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164045), resourceCulture);
	}
	internal static string GetResourceText062() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164017), resourceCulture);
	}
	internal static string GetResourceText063() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163993), resourceCulture);
	}
	internal static string GetResourceText064() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164220), resourceCulture);
	}
	internal static string GetResourceText065() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164191), resourceCulture);
	}
	internal static string GetResourceText066() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164154), resourceCulture);
	}
	internal static string GetResourceText067() {
		return GetResourceManager().GetString(StringResources.Lookup(1478164109), resourceCulture);
	}
	internal static string GetResourceText068() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162792), resourceCulture);
	}
	internal static string GetResourceText069() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162755), resourceCulture);
	}
	internal static string GetResourceText070() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162721), resourceCulture);
	}
	internal static string GetResourceText071() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162693), resourceCulture);
	}
	/// <summary>
	/// Every getter is internal and static. Any code in this assembly can call them without an
	/// instance, and none of them is visible outside it.
	/// </summary>
	internal static string GetResourceText072() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162924), resourceCulture);
	}
	internal static string GetResourceText073() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162903), resourceCulture);
	}
	internal static string GetResourceText074() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162875), resourceCulture);
	}
	internal static string GetResourceText075() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162842), resourceCulture);
	}
	internal static string GetResourceText076() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162548), resourceCulture);
	}
	internal static string GetResourceText077() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162526), resourceCulture);
	}
	internal static string GetResourceText078() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162488), resourceCulture);
	}
	internal static string GetResourceText079() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162458), resourceCulture);
	}
	internal static string GetResourceText080() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162440), resourceCulture);
	}
	internal static string GetResourceText081() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162673), resourceCulture);
	}
	internal static string GetResourceText082() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162649), resourceCulture);
	}
	internal static string GetResourceText083() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162621), resourceCulture);
	}
	internal static string GetResourceText084() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162592), resourceCulture);
	}
	internal static string GetResourceText085() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162567), resourceCulture);
	}
	/// <summary>
	/// The integers do not follow the numeric suffixes in any order. Each getter's key is
	/// independent of its neighbours, so the suffix tells nothing about which resource the method
	/// reads.
	/// </summary>
	internal static string GetResourceText086() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163301), resourceCulture);
	}
	internal static string GetResourceText087() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163282), resourceCulture);
	}
	internal static string GetResourceText088() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163253), resourceCulture);
	}
	internal static string GetResourceText089() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163226), resourceCulture);
	}
	internal static string GetResourceText090() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163454), resourceCulture);
	}
	internal static string GetResourceText091() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163420), resourceCulture);
	}
	internal static string GetResourceText092() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163396), resourceCulture);
	}
	internal static string GetResourceText093() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163372), resourceCulture);
	}
	internal static string GetResourceText094() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163341), resourceCulture);
	}
	internal static string GetResourceText095() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163067), resourceCulture);
	}
	internal static string GetResourceText096() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163036), resourceCulture);
	}
	internal static string GetResourceText097() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163014), resourceCulture);
	}
	internal static string GetResourceText098() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162977), resourceCulture);
	}
	internal static string GetResourceText099() {
		return GetResourceManager().GetString(StringResources.Lookup(1478162954), resourceCulture);
	}
	internal static string GetResourceText100() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163178), resourceCulture);
	}
	internal static string GetResourceText101() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163148), resourceCulture);
	}
	internal static string GetResourceText102() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163121), resourceCulture);
	}
	internal static string GetResourceText103() {
		return GetResourceManager().GetString(StringResources.Lookup(1478163092), resourceCulture);
	}
	/// <summary>
	/// No getter takes a culture argument. To read text for another culture, call SetCulture first,
	/// knowing that this switch also affects every other caller until it is changed again.
	/// </summary>
	internal static string GetResourceText104() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149497), resourceCulture);
	}
	internal static string GetResourceText105() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149469), resourceCulture);
	}
	internal static string GetResourceText106() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149441), resourceCulture);
	}
	internal static string GetResourceText107() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149413), resourceCulture);
	}
	internal static string GetResourceText108() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149385), resourceCulture);
	}
	internal static string GetResourceText109() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149617), resourceCulture);
	}
	internal static string GetResourceText110() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149597), resourceCulture);
	}
	internal static string GetResourceText111() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149577), resourceCulture);
	}
	internal static string GetResourceText112() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149550), resourceCulture);
	}
	internal static string GetResourceText113() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149519), resourceCulture);
	}
	internal static string GetResourceText114() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149228), resourceCulture);
	}
	internal static string GetResourceText115() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149199), resourceCulture);
	}
	internal static string GetResourceText116() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149172), resourceCulture);
	}
	/// <summary>
	/// Last of the text getters. The class offers no general lookup by name, so reading another
	/// string means adding a method of this same shape with its own Lookup integer.
	/// </summary>
	internal static string GetResourceText117() {
		return GetResourceManager().GetString(StringResources.Lookup(1478149153), resourceCulture);
	}
}
