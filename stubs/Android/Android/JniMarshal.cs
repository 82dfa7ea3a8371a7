// Stand-in for the marshalling delegate types the Android binding generator emits into every binding assembly
// (_JniMarshal_<parameters>_<result>: P pointer, L object handle, I int, Z bool, V void).
using System;

public delegate void _JniMarshal_PPIIIL_V(IntPtr p0, IntPtr p1, int p2, int p3, int p4, IntPtr p5);
public delegate IntPtr _JniMarshal_PPIIL_L(IntPtr p0, IntPtr p1, int p2, int p3, IntPtr p4);
public delegate int _JniMarshal_PPII_I(IntPtr p0, IntPtr p1, int p2, int p3);
public delegate void _JniMarshal_PPILL_V(IntPtr p0, IntPtr p1, int p2, IntPtr p3, IntPtr p4);
public delegate void _JniMarshal_PPIL_V(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
public delegate IntPtr _JniMarshal_PPIZI_L(IntPtr p0, IntPtr p1, int p2, bool p3, int p4);
public delegate IntPtr _JniMarshal_PPIZLII_L(IntPtr p0, IntPtr p1, int p2, bool p3, IntPtr p4, int p5, int p6);
public delegate void _JniMarshal_PPIZ_V(IntPtr p0, IntPtr p1, int p2, bool p3);
public delegate int _JniMarshal_PPI_I(IntPtr p0, IntPtr p1, int p2);
public delegate IntPtr _JniMarshal_PPI_L(IntPtr p0, IntPtr p1, int p2);
public delegate void _JniMarshal_PPI_V(IntPtr p0, IntPtr p1, int p2);
public delegate IntPtr _JniMarshal_PPLIZ_L(IntPtr p0, IntPtr p1, IntPtr p2, int p3, bool p4);
public delegate void _JniMarshal_PPLI_V(IntPtr p0, IntPtr p1, IntPtr p2, int p3);
public delegate int _JniMarshal_PPLLZ_I(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, bool p4);
public delegate void _JniMarshal_PPLZLI_V(IntPtr p0, IntPtr p1, IntPtr p2, bool p3, IntPtr p4, int p5);
public delegate int _JniMarshal_PPL_I(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate IntPtr _JniMarshal_PPL_L(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate void _JniMarshal_PPL_V(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate void _JniMarshal_PPZZ_V(IntPtr p0, IntPtr p1, bool p2, bool p3);
public delegate void _JniMarshal_PPZ_V(IntPtr p0, IntPtr p1, bool p2);
public delegate int _JniMarshal_PP_I(IntPtr p0, IntPtr p1);
public delegate IntPtr _JniMarshal_PP_L(IntPtr p0, IntPtr p1);
public delegate void _JniMarshal_PP_V(IntPtr p0, IntPtr p1);
public delegate bool _JniMarshal_PP_Z(IntPtr p0, IntPtr p1);
