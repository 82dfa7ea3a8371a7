// Stand-in for the Java.Lang text types of the Android runtime (ICharSequence, String).
namespace Java.Lang {
    public partial interface ICharSequence { }

    public sealed partial class String : Object, ICharSequence {
        readonly string value;
        public String(string value) { this.value = value ?? string.Empty; }
        public override string ToString() => value;
    }
}
