/*
 * Module1 gathers static helpers that link native memory blocks, read and written at raw byte
 * offsets, with managed objects. Many native structures hold a GCHandle as a 32-bit int. Lookup
 * helpers rebuild it with GCHandle.FromIntPtr and cast its Target. Release helpers free the handle
 * and zero the field, so a later lookup on that field throws instead of reaching a freed handle.
 * Other groups handle refcounted _bstr_t payloads of 12 bytes (wide text, narrow cache, count),
 * small-buffer string and vector cleanup and push-back, red-black tree node accessors and erasure,
 * COM variant and pointer wrappers that raise through _com_issue_error, and conversions of colors,
 * fonts and chart points. All pointer arithmetic assumes 4-byte pointers, matching the int reads
 * used for handles and pointer fields.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Runtime.InteropServices;
using _ELAPI_;
using PLStudyManager;
using PowerLanguage;
using PowerLanguage.Common;
using PowerLanguage.Data;
using System.Windows.Forms;
using PowerLanguage.Data.DBFixed;
using System;
using PowerLanguage.Function;
using PowerLanguage.Server;

[module: UnverifiableCode]
[assembly: SecurityRules(SecurityRuleSet.Level1, SkipVerificationInFullTrust = true)]
#pragma warning disable 1570, 1584, 1591, 1573

#pragma warning restore 1591, 1573, 1584, 1570
internal unsafe partial class Module1 {
    /// <summary>
    /// HRESULT values passed to _com_issue_error or returned by InitCriticalSection.
    /// STATUS_NO_MEMORY is the structured exception code that InitCriticalSection compares against.
    /// </summary>
    private const int E_OUTOFMEMORY = -2147024882;
    private const int E_POINTER = -2147467261;
    private const int E_NOINTERFACE = -2147467262;
    private const int E_FAIL = -2147467259;
    private const int STATUS_NO_MEMORY = -1073741801;

    /// <summary>
    /// Reads the GCHandle stored as an int at offset 4 of the native proxy, casts its target to
    /// InputProxy and returns the TypeCode of its Type as an int. If DeleteInputProxy or
    /// DisposeInputProxyHolder has already zeroed the field, GCHandle.FromIntPtr throws.
    /// </summary>
    internal static int InputProxyTypeCode(ManagedStudies.details.CInputProxyImpl* proxy) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)proxy + 4)));
        return (int)Type.GetTypeCode(((InputProxy)handle.Target).Type);
    }

    /// <summary>
    /// Uses the same offset-4 handle lookup and calls Apply on the managed InputProxy. Any
    /// exception from Apply propagates out of this method.
    /// </summary>
    internal static void ApplyInputProxy(ManagedStudies.details.CInputProxyImpl* proxy) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)proxy + 4)));
        ((InputProxy)handle.Target).Apply();
    }

    /// <summary>
    /// Reports the managed proxy's SupportCustomEdit flag through the same offset-4 handle.
    /// </summary>
    internal static bool InputProxySupportsCustomEdit(ManagedStudies.details.CInputProxyImpl* proxy) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)proxy + 4)));
        return ((InputProxy)handle.Target).SupportCustomEdit;
    }

    internal static void DeleteInputProxyFactory(ManagedStudies.CInputProxyFactoryImpl* factory) {
        if (factory != null) {
            @delete(factory);
        }
    }

    /// <summary>
    /// The proxy pointer sits at offset 12 of the holder. The handle is freed and its field zeroed
    /// before the native block is deleted. The block therefore never holds a live handle value
    /// after the managed side is released. A null proxy does nothing.
    /// </summary>
    internal static void DisposeInputProxyHolder(boost.detail.bk* holder) {
        ManagedStudies.details.CInputProxyImpl* proxy = *(ManagedStudies.details.CInputProxyImpl**)((byte*)holder + 12);
        if (proxy != null) {
            int* handleField = (int*)((byte*)proxy + 4);
            GCHandle.FromIntPtr(new IntPtr(*handleField)).Free();
            *handleField = 0;
            @delete(proxy);
        }
    }

    /// <summary>
    /// Reports no deleter for any requested type; the type_info is not inspected.
    /// </summary>
    internal static void* GetDeleter(boost.detail.bk* holder, type_info* type) {
        return null;
    }

    /// <summary>
    /// Uses the same release order as DisposeInputProxyHolder, for a proxy pointer passed in
    /// directly rather than through a holder.
    /// </summary>
    internal static void DeleteInputProxy(ManagedStudies.details.CInputProxyImpl* proxy) {
        if (proxy != null) {
            int* handleField = (int*)((byte*)proxy + 4);
            GCHandle.FromIntPtr(new IntPtr(*handleField)).Free();
            *handleField = 0;
            @delete(proxy);
        }
    }

    /// <summary>
    /// The two-argument form performs no work and frees nothing.
    /// </summary>
    internal static void @delete(void* memory, void* where) {
    }

    /// <summary>
    /// Builds the refcounted _bstr_t payload: wide text at offset 0, narrow cache at 4 (none yet),
    /// refcount at 8 starting at 1. If ConvertStringToBSTR throws, the half-built block is deleted, so only a fully
    /// built payload is stored.
    /// </summary>
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr, sbyte* text) {
        // @new may return null. Nothing is then built, null is stored into bstr, and the check
        // below raises E_OUTOFMEMORY.
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        if (data != null) {
            bool constructed = false;
            try {
                *(int*)((byte*)data + 4) = 0;
                *(int*)((byte*)data + 8) = 1;
                *(char**)data = ConvertStringToBSTR(text);
                constructed = true;
            } finally {
                if (!constructed) {
                    @delete(data);
                }
            }
        }
        *(_bstr_t.Data_t**)bstr = data;
        // The payload pointer is written before this check, so when the raise unwinds, bstr is in
        // the valid empty (null) state rather than holding stale data.
        if (data == null) {
            _com_issue_error(E_OUTOFMEMORY);
        }
        return bstr;
    }

    /// <summary>
    /// An empty _bstr_t is a null payload pointer. BstrFree, BstrToAnsi and the copy constructor
    /// all accept that state.
    /// </summary>
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr) {
        *(int*)bstr = 0;
        return bstr;
    }

    /// <summary>
    /// Takes ownership of text without copying it. The old payload is released first, then a fresh
    /// 12-byte payload with count 1 wraps text directly, so BstrDataRelease will pass it to
    /// SysFreeString once the count reaches zero. BstrGetAddress calls this with null to obtain a
    /// payload whose wide slot is empty.
    /// </summary>
    internal static void BstrAttach(_bstr_t* bstr, char* text) {
        BstrFree(bstr);
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        if (data != null) {
            *(int*)((byte*)data + 4) = 0;
            *(int*)((byte*)data + 8) = 1;
            *(char**)data = text;
        }
        *(_bstr_t.Data_t**)bstr = data;
        if (data == null) {
            _com_issue_error(E_OUTOFMEMORY);
        }
    }

    /// <summary>
    /// Shares the source payload instead of copying text: the pointer is copied and the count at
    /// offset 8 is raised with InterlockedIncrement. A null source yields a null payload.
    /// </summary>
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr, _bstr_t* other) {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)other;
        *(_bstr_t.Data_t**)bstr = data;
        if (data != null) {
            InterlockedIncrement((int*)((byte*)data + 8));
        }
        return bstr;
    }

    internal static uint BstrDataRelease(_bstr_t.Data_t* data) {
        uint references = (uint)InterlockedDecrement((int*)((byte*)data + 8));
        if (references == 0u && data != null) {
            char* wide = *(char**)data;
            if (wide != null) {
                SysFreeString(wide);
            }
            sbyte* narrow = *(sbyte**)((byte*)data + 4);
            if (narrow != null) {
                @delete(narrow);
            }
            @delete(data);
        }
        return references;
    }

    /// <summary>
    /// Drops one reference and nulls the pointer, so a later BstrFree on the same _bstr_t does
    /// nothing.
    /// </summary>
    internal static void BstrFree(_bstr_t* bstr) {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)bstr;
        if (data != null) {
            BstrDataRelease(data);
            *(int*)bstr = 0;
        }
    }

    /// <summary>
    /// Fills the narrow cache at offset 4 on first use by converting the wide text with
    /// ConvertBSTRToString, and returns the same cached pointer on later calls. The cache belongs
    /// to the payload, so the result is valid only while the payload lives. A null payload returns
    /// null.
    /// </summary>
    internal static sbyte* BstrToAnsi(_bstr_t* bstr) {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)bstr;
        if (data == null) {
            return null;
        }
        sbyte** narrow = (sbyte**)((byte*)data + 4);
        if (*narrow == null) {
            *narrow = ConvertBSTRToString(*(char**)data);
        }
        return *narrow;
    }

    /// <summary>
    /// A capacity word (offset 20) of 16 or more means the pointer at offset 0 owns a heap buffer,
    /// which is deleted. Capacity 15, size 0 at offset 16 and a zero first byte then restore the
    /// empty inline state.
    /// </summary>
    internal static void StdStringTidy(std.gd* str) {
        if (16u <= *(uint*)((byte*)str + 20)) {
            @delete(*(void**)str);
        }
        *(int*)((byte*)str + 20) = 15;
        *(int*)((byte*)str + 16) = 0;
        *(sbyte*)str = 0;
    }

    /// <summary>
    /// Performs the same reset as the overload above, on the same offsets, for this layout.
    /// </summary>
    internal static void StdStringTidy(std.bf* str) {
        if (16u <= *(uint*)((byte*)str + 20)) {
            @delete(*(void**)str);
        }
        *(int*)((byte*)str + 20) = 15;
        *(int*)((byte*)str + 16) = 0;
        *(sbyte*)str = 0;
    }

    /// <summary>
    /// Reports that no builder is available for any id.
    /// </summary>
    internal static bool FactoryCanBuild(ITS_StudyRunner.IStudyBuilderFactory* factory, ITS_StudyEdit.rawIDPair* id) {
        return false;
    }

    /// <summary>
    /// Returns the exception id stored as an int at offset 4 of the native exception.
    /// </summary>
    internal static _ELAPI_.EExeptionID ExceptionId(_ELAPI_._ELAPI_exception_base* exception) {
        return (_ELAPI_.EExeptionID)(*(int*)((byte*)exception + 4));
    }

    /// <summary>
    /// Always returns 0, whatever exception is passed.
    /// </summary>
    internal static int ExceptionErrorCode(_ELAPI_._ELAPI_exception_base* exception) {
        return 0;
    }

    /// <summary>
    /// Returns the int stored at offset 36 of the resolve exception.
    /// </summary>
    internal static int ResolveExceptionCode(_ELAPI_._ELAPI_exception_Resolve* exception) {
        return *(int*)((byte*)exception + 36);
    }

    /// <summary>
    /// Returns the raw target of the handle at offset 4, without any cast; it is null if the target
    /// was cleared.
    /// </summary>
    internal static object UserStudyObject(ManagedStudies.details.CUserStudyImpl* study) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)study + 4)));
        return handle.Target;
    }

    /// <summary>
    /// Forwards the release to bhr.
    /// </summary>
    internal static void UserStudyRelease(ManagedStudies.details.CUserStudyImpl* study) {
        bhr(study);
    }

    /// <summary>
    /// Start and stop notifications are accepted and ignored, and the flag query below always
    /// answers false.
    /// </summary>
    internal static void UserStudyOnStart(ManagedStudies.details.CUserStudyImpl* study) {
    }

    internal static void UserStudyOnStop(ManagedStudies.details.CUserStudyImpl* study) {
    }

    internal static bool UserStudyFlag(ManagedStudies.details.CUserStudyImpl* study) {
        return false;
    }

    /// <summary>
    /// Treats the pair memory as the gx layout and destroys it in place; no memory is freed.
    /// </summary>
    internal static void DestroyIdValuePair(std.gw* pair) {
        DestroyIdValuePair((std.gx*)pair);
    }

    /// <summary>
    /// Reinterprets the map as the hb tree and tears it down through DestroyTree.
    /// </summary>
    internal static void DestroyIdMap(std.gy* map) {
        DestroyTree((std.hb*)map);
    }

    /// <summary>
    /// The counter pointer is at offset 0. ReleaseCounter runs only when that pointer is non-null,
    /// and the field is not cleared afterwards.
    /// </summary>
    internal static void ReleaseSharedHolder(boost.ha* holder) {
        void* counter = *(void**)holder;
        if (counter != null) {
            ReleaseCounter(counter);
        }
    }

    /// <summary>
    /// Frees the GCHandle stored at offset 0 and zeroes the slot, so ServiceFromHandle on the same
    /// root then throws instead of reaching a freed handle.
    /// </summary>
    internal static void FreeHandle(hd* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Casts the handle target to ITechniqueEEService; a target of another type throws
    /// InvalidCastException.
    /// </summary>
    internal static ITechniqueEEService ServiceFromHandle(hd* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (ITechniqueEEService)handle.Target;
    }

    /// <summary>
    /// Frees only the block whose pointer is at offset 4 of the tree; it does not walk or free any
    /// other node.
    /// </summary>
    internal static void DeleteTreeHead(std.hh* tree) {
        @delete(*(void**)((byte*)tree + 4));
    }

    /// <summary>
    /// Left, parent and right pointers occupy offsets 0, 4 and 8 (see NodeLeft, NodeParent,
    /// NodeRight), so the stored value begins at 12.
    /// </summary>
    internal static std.gw* NodeValue(std.hi._Node* node) {
        return (std.gw*)((byte*)node + 12);
    }

    /// <summary>
    /// The count is ignored; the node is freed as a single block.
    /// </summary>
    internal static void Deallocate(std.hk* allocator, std.hi._Node* node, uint count) {
        @delete(node);
    }

    /// <summary>
    /// The tree's head node pointer is at offset 4. The root is kept in the head's parent slot,
    /// which is offset 4 of the head.
    /// </summary>
    internal static std.hi._Node** TreeRoot(std.hb* tree) {
        return (std.hi._Node**)(*(byte**)((byte*)tree + 4) + 4);
    }

    /// <summary>
    /// In this node layout the value fills offsets 12 to 51, so the color byte follows at 52.
    /// </summary>
    internal static sbyte* NodeColor(std.hi._Node* node) {
        return (sbyte*)node + 52;
    }

    /// <summary>
    /// A non-zero byte at 53 marks the nil sentinel; EraseSubtree stops on it.
    /// </summary>
    internal static sbyte* NodeIsNil(std.hi._Node* node) {
        return (sbyte*)node + 53;
    }

    internal static std.hi._Node** NodeLeft(std.hi._Node* node) {
        return (std.hi._Node**)node;
    }

    internal static std.hi._Node** NodeParent(std.hi._Node* node) {
        return (std.hi._Node**)((byte*)node + 4);
    }

    internal static std.hi._Node** NodeRight(std.hi._Node* node) {
        return (std.hi._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Recursion handles the right child and the loop walks left, so the stack grows only along
    /// right branches. The left pointer is saved before the node is deleted because it cannot be
    /// read afterwards. Example: root A with right child B and left child C erases B's subtree,
    /// destroys A's value at offset 12, frees A, then repeats with C until the nil flag at offset
    /// 53 is reached.
    /// </summary>
    internal static void EraseSubtree(std.hb* tree, std.hi._Node* root) {
        while (*((byte*)root + 53) == 0) {
            EraseSubtree(tree, *(std.hi._Node**)((byte*)root + 8));
            std.hi._Node* left = *(std.hi._Node**)root;
            DestroyIdValuePair((std.gx*)((byte*)root + 12));
            @delete(root);
            root = left;
        }
    }

    /// <summary>
    /// Returns the pointer unchanged; it exists for allocator-style call sites.
    /// </summary>
    internal static std.gw* AddressOf(std.gw* value) {
        return value;
    }

    /// <summary>
    /// Destroys the pair in place but leaves its memory allocated.
    /// </summary>
    internal static void Destroy(std.hf* allocator, std.gw* where) {
        DestroyIdValuePair((std.gx*)where);
    }

    internal static void* GetDeleter(boost.detail.hm* holder, type_info* type) {
        return null;
    }

    /// <summary>
    /// Constructs the value in place when the slot is not null. The ID pair comes from offset 0 of
    /// value and the second member from offset 32.
    /// </summary>
    internal static void Construct(std.hf* allocator, std.gw* where, std.gw* value) {
        if (where != null) {
            IdValuePairConstruct((std.gx*)where, (ITS_StudyEdit.IDPair*)value, (boost.gv*)((byte*)value + 32));
        }
    }

    /// <summary>
    /// Tells whether text points into the live characters of str. The buffer is the heap pointer
    /// when capacity is 16 or more, otherwise the inline bytes, and the range checked is [buffer,
    /// buffer + size). Example: with size 5, text at buffer + 5 (the terminator) gives false. A
    /// null text gives false.
    /// </summary>
    internal static bool StringInside(std.gd* str, sbyte* text) {
        if (text != null) {
            byte* buffer = 16u <= *(uint*)((byte*)str + 20) ? *(byte**)str : (byte*)str;
            if ((byte*)text >= buffer && buffer + *(int*)((byte*)str + 16) > (byte*)text) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The string is put in the empty inline state before StringAssign writes into it. Text is then
    /// measured up to its zero byte and assigned with that length. Unlike the STLLight overload,
    /// text is dereferenced without a null check.
    /// </summary>
    internal static std.gd* StringConstruct(std.gd* str, sbyte* text) {
        *(int*)((byte*)str + 20) = 15;
        *(int*)((byte*)str + 16) = 0;
        *(sbyte*)str = 0;
        sbyte* end = text;
        while (*end != 0) {
            end++;
        }
        StringAssign(str, text, (uint)(end - text));
        return str;
    }

    /// <summary>
    /// Orders pairs first by the int at offset 28, then by the name at offset 0 compared
    /// case-insensitively with lstrcmpiA. Example: ids 3 and 5 give true without reading names.
    /// With equal ids, "abc" against "ABD" gives a negative compare result and therefore true.
    /// </summary>
    internal static bool IdPairLess(ITS_StudyEdit.IDPair* left, ITS_StudyEdit.IDPair* right) {
        int leftId = *(int*)((byte*)left + 28);
        int rightId = *(int*)((byte*)right + 28);
        if (leftId != rightId) {
            return leftId < rightId;
        }
        sbyte* rightName = 16u <= *(uint*)((byte*)right + 20) ? *(sbyte**)right : (sbyte*)right;
        sbyte* leftName = 16u <= *(uint*)((byte*)left + 20) ? *(sbyte**)left : (sbyte*)left;
        return 0 > lstrcmpiA(leftName, rightName);
    }

    /// <summary>
    /// This is the wide counterpart: the inline capacity is 7 characters and the terminator is a
    /// zero short.
    /// </summary>
    internal static std.wstring* StringConstruct(std.wstring* str, char* text) {
        *(int*)((byte*)str + 20) = 7;
        *(int*)((byte*)str + 16) = 0;
        *(short*)str = 0;
        char* end = text;
        while (*end != '\0') {
            end++;
        }
        StringAssign(str, text, (uint)(end - text));
        return str;
    }

    /// <summary>
    /// The formatter begins with a _bstr_t payload pointer, which is released and nulled exactly as
    /// BstrFree does.
    /// </summary>
    internal static void DestroyFormatter(BugSlayerUtil.Formatter* formatter) {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)formatter;
        if (data != null) {
            BstrDataRelease(data);
            *(int*)formatter = 0;
        }
    }

    internal static bool PassBool(bool value) {
        return value;
    }

    /// <summary>
    /// Returns early when text is this payload's own narrow cache, because freeing first would
    /// delete the buffer about to be read. The comparison through BstrToAnsi also fills an empty
    /// cache. Otherwise a new payload is built the same way as in BstrConstruct.
    /// </summary>
    internal static _bstr_t* BstrAssign(_bstr_t* bstr, sbyte* text) {
        if (text != null && BstrToAnsi(bstr) == text) {
            return bstr;
        }
        BstrFree(bstr);
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        if (data != null) {
            bool constructed = false;
            try {
                *(int*)((byte*)data + 4) = 0;
                *(int*)((byte*)data + 8) = 1;
                *(char**)data = ConvertStringToBSTR(text);
                constructed = true;
            } finally {
                if (!constructed) {
                    @delete(data);
                }
            }
        }
        *(_bstr_t.Data_t**)bstr = data;
        if (data == null) {
            _com_issue_error(E_OUTOFMEMORY);
        }
        return bstr;
    }

    /// <summary>
    /// Restores the error value saved at offset 4. The SaveLastError overload below reads offset 0
    /// and the Builder overload reads offset 4.
    /// </summary>
    internal static void RestoreLastError(BugSlayerUtil.BuilderHelp.ht* saved) {
        SetLastError(*(uint*)((byte*)saved + 4));
    }

    internal static void RestoreLastError(BugSlayerUtil.BuilderHelp.hv* saved) {
        SetLastError(*(uint*)((byte*)saved + 4));
    }

    /// <summary>
    /// Builds the concatenation with BstrDataConcat before releasing the old payload, since BstrDataConcat reads from
    /// bstr. If the build throws, the raw block is deleted and bstr is left untouched.
    /// </summary>
    internal static _bstr_t* BstrAppend(_bstr_t* bstr, _bstr_t* other) {
        _bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
        _bstr_t.Data_t* data = null;
        if (memory != null) {
            bool constructed = false;
            try {
                data = BstrDataConcat(memory, bstr, other);
                constructed = true;
            } finally {
                if (!constructed) {
                    @delete(memory);
                }
            }
        }
        // A null result from BstrDataConcat is handled the same as a failed allocation, and raises
        // before bstr is touched.
        if (data == null) {
            _com_issue_error(E_OUTOFMEMORY);
        }
        BstrFree(bstr);
        *(_bstr_t.Data_t**)bstr = data;
        return bstr;
    }

    /// <summary>
    /// HandleProcessCorruptedStateExceptions lets the catch observe the structured exception that
    /// InitializeCriticalSection can raise. STATUS_NO_MEMORY maps to E_OUTOFMEMORY, any other code
    /// to E_FAIL, and success returns 0.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static int InitCriticalSection(BugSlayerUtil.CComCriticalSection* section) {
        int result = 0;
        try {
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)section);
        } catch {
            result = Marshal.GetExceptionCode() != STATUS_NO_MEMORY ? E_FAIL : E_OUTOFMEMORY;
        }
        return result;
    }

    internal static void SwapBytes(sbyte* left, sbyte* right) {
        sbyte temp = *left;
        *left = *right;
        *right = temp;
    }

    /// <summary>
    /// The hx object is used directly as the critical section at offset 0.
    /// </summary>
    internal static void DeleteCriticalSectionOf(hx* section) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }

    /// <summary>
    /// Clears the static flag aaf only when the guard's first byte is zero; a non-zero byte leaves
    /// the flag unchanged. The hz and ia overloads do the same for aag and aah.
    /// </summary>
    internal static void ResetGuard(BugSlayerUtil.hy* guard) {
        if (*(byte*)guard == 0) {
            aaf = false;
        }
    }

    internal static void ResetGuard(BugSlayerUtil.hz* guard) {
        if (*(byte*)guard == 0) {
            aag = false;
        }
    }

    internal static void ResetGuard(BugSlayerUtil.ia* guard) {
        if (*(byte*)guard == 0) {
            aah = false;
        }
    }

    /// <summary>
    /// The guard holds a pointer to the critical section at offset 0 and leaves it.
    /// </summary>
    internal static void LeaveGuard(hx.Guard* guard) {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)guard);
    }

    /// <summary>
    /// Copies text with SysAllocString. A null copy is an error only when text was non-null, since
    /// null text yields a null BSTR. The raise occurs inside the try, so the finally block deletes
    /// the half-built payload.
    /// </summary>
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr, char* text) {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        if (data != null) {
            bool constructed = false;
            try {
                *(int*)((byte*)data + 4) = 0;
                *(int*)((byte*)data + 8) = 1;
                char* copy = SysAllocString(text);
                *(char**)data = copy;
                if (copy == null && text != null) {
                    _com_issue_error(E_OUTOFMEMORY);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    @delete(data);
                }
            }
        }
        *(_bstr_t.Data_t**)bstr = data;
        if (data == null) {
            _com_issue_error(E_OUTOFMEMORY);
        }
        return bstr;
    }

    /// <summary>
    /// VariantInit puts the variant into the empty state that VariantClear and VariantCopy expect.
    /// </summary>
    internal static _variant_t* VariantConstruct(_variant_t* variant) {
        VariantInit((tagVARIANT*)variant);
        return variant;
    }

    /// <summary>
    /// The HRESULT from VariantClear is discarded here, unlike in VariantClearChecked.
    /// </summary>
    internal static void VariantDestroy(_variant_t* variant) {
        VariantClear((tagVARIANT*)variant);
    }

    internal static void RestoreLastError(BugSlayerUtil.SaveLastError* saved) {
        SetLastError(*(uint*)saved);
    }

    internal static void RestoreLastError(BugSlayerUtil.Builder* builder) {
        SetLastError(*(uint*)((byte*)builder + 4));
    }

    /// <summary>
    /// Stores only the client pointer at offset 0 of the result.
    /// </summary>
    internal static BugSlayerUtil.ProcessResult* ProcessResultConstruct(BugSlayerUtil.ProcessResult* result, BugSlayerUtil.BugSlayerClient* client) {
        *(BugSlayerUtil.BugSlayerClient**)result = client;
        return result;
    }

    /// <summary>
    /// These variable-host callbacks accept their arguments and do nothing.
    /// </summary>
    internal static void VarHostBegin(IUserStudyVarHost* host, uint index) {
    }

    internal static void VarHostEnd(IUserStudyVarHost* host, uint index) {
    }

    internal static void VarHostInit(IUserStudyVarHost* host, _ELAPI_.variables.IInitIndexes* indexes) {
    }

    /// <summary>
    /// This wide form switches to the heap pointer at capacity 8 and doubles size to get bytes.
    /// Example: size 3 covers 6 bytes from buffer.
    /// </summary>
    internal static bool StringInside(std.wstring* str, char* text) {
        if (text != null) {
            byte* buffer = 8u <= *(uint*)((byte*)str + 20) ? *(byte**)str : (byte*)str;
            if ((byte*)text >= buffer && buffer + *(int*)((byte*)str + 16) * 2 > (byte*)text) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resets the wide string the same way as the narrow form, with inline capacity 7 and a zero
    /// short.
    /// </summary>
    internal static void StdStringTidy(std.wstring* str) {
        if (8u <= *(uint*)((byte*)str + 20)) {
            @delete(*(void**)str);
        }
        *(int*)((byte*)str + 20) = 7;
        *(int*)((byte*)str + 16) = 0;
        *(short*)str = 0;
    }

    /// <summary>
    /// Runs the same narrow reset on the string held at the start of the ID pair.
    /// </summary>
    internal static void StdStringTidy(ITS_StudyEdit.IDPair* pair) {
        if (16u <= *(uint*)((byte*)pair + 20)) {
            @delete(*(void**)pair);
        }
        *(int*)((byte*)pair + 20) = 15;
        *(int*)((byte*)pair + 16) = 0;
        *(sbyte*)pair = 0;
    }

    /// <summary>
    /// The assembly path comes from the CSimpleCServ whose pointer is at offset 0 of the activator.
    /// The type named by studyId.FullName is created in the current AppDomain with case ignored.
    /// Its single constructor argument is a TechCreateContext built from the id, both pointers and
    /// the int at offset 4 of the activator. The cast throws if the created object is not an
    /// ITechniqueEEService.
    /// </summary>
    internal static ITechniqueEEService CreateTechnique(ManagedStudies.Activator* activator, StudyID studyId, IntPtr context, IntPtr parent) {
        object[] arguments = new object[] { new TechCreateContext(studyId, context, parent, *(int*)((byte*)activator + 4)) };
        ManagedStudies.CSimpleCServ* server = *(ManagedStudies.CSimpleCServ**)activator;
        return (ITechniqueEEService)AppDomain.CurrentDomain.CreateInstanceFromAndUnwrap(ServerAssemblyPath(server), studyId.FullName, true, System.Reflection.BindingFlags.Default, null, arguments, null, null);
    }

    /// <summary>
    /// Releases the counter whose pointer is at offset 0 of the activator, but only when that
    /// pointer is non-null.
    /// </summary>
    internal static void ActivatorRelease(ManagedStudies.Activator* activator) {
        void* counter = *(void**)activator;
        if (counter != null) {
            ReleaseCounter(counter);
        }
    }

    /// <summary>
    /// A zero handle slot means no handle has been allocated yet; ExceptionGeneratorStore allocates
    /// one on first use.
    /// </summary>
    internal static ManagedStudies.details._ELAPI_exception_Wrap_Generator* ExceptionGeneratorConstruct(ManagedStudies.details._ELAPI_exception_Wrap_Generator* generator) {
        *(int*)generator = 0;
        return generator;
    }

    /// <summary>
    /// Frees the handle only if one was allocated, then zeroes the slot, so a second call does
    /// nothing.
    /// </summary>
    internal static void ExceptionGeneratorDestroy(ManagedStudies.details._ELAPI_exception_Wrap_Generator* generator) {
        int handle = *(int*)generator;
        if (handle != 0) {
            GCHandle.FromIntPtr(new IntPtr(handle)).Free();
            *(int*)generator = 0;
        }
    }

    /// <summary>
    /// Returns the master's host_id as a raw native pointer.
    /// </summary>
    internal static void* HostPointer(CStudyAbstract master) {
        return master.host_id.ToPointer();
    }

    /// <summary>
    /// The as-cast yields null when Host is not an IStrategy.
    /// </summary>
    internal static IStrategy HostStrategy(CStudyControl master) {
        return (object)master.Host as IStrategy;
    }

    /// <summary>
    /// Destroys each 8-byte element with Destroy before freeing the block, then resets the vector to
    /// the empty all-null state.
    /// </summary>
    internal static void VectorTidy(std.im* vector) {
        // A null first pointer means no storage exists. Only the three pointer fields are then
        // reset.
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            byte* last = *(byte**)((byte*)vector + 4);
            for (byte* item = *(byte**)vector; item != last; item += 8) {
                Destroy((boost.iq*)item);
            }
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void Deallocate(std.io* allocator, boost.iq* where, uint count) {
        @delete(where);
    }

    /// <summary>
    /// Only the string at offset 24 of the info block owns memory, so only that string is tidied.
    /// </summary>
    internal static void DestroyPlotDeclareInfo(SPlotDeclareInfo* info) {
        StringTidy((STLLight.@string*)((byte*)info + 24));
    }

    /// <summary>
    /// Finds the managed ISeries&lt;double&gt; through the handle at offset 4 and reads the element
    /// at (int)barsBack, which truncates toward zero (2.9 reads index 2). The value is stored in
    /// the double at offset 8 of wrap and a pointer to that slot is returned, so the next call
    /// overwrites it.
    /// </summary>
    internal static double* ExpressionValueAt(PowerLanguage.Strategy.ExpressionWrap* wrap, double barsBack) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)wrap + 4)));
        ISeries<double> series = (ISeries<double>)handle.Target;
        double* value = (double*)((byte*)wrap + 8);
        *value = series[(int)barsBack];
        return value;
    }

    /// <summary>
    /// Self-assignment is skipped. When two _bstr_t share one payload with count 2, the release
    /// takes it to 1 and the increment brings it back to 2, so the payload is never freed in
    /// between.
    /// </summary>
    internal static _bstr_t* BstrAssign(_bstr_t* bstr, _bstr_t* other) {
        if (bstr != other) {
            BstrFree(bstr);
            _bstr_t.Data_t* data = *(_bstr_t.Data_t**)other;
            *(_bstr_t.Data_t**)bstr = data;
            if (data != null) {
                InterlockedIncrement((int*)((byte*)data + 8));
            }
        }
        return bstr;
    }

    /// <summary>
    /// When value points into this vector, its index is saved before VectorReserve may reallocate, and the
    /// element is re-read from the new storage afterwards.
    /// </summary>
    internal static void VectorPushBack(std.im* vector, boost.iq* value) {
        byte* first = *(byte**)vector;
        byte* last = *(byte**)((byte*)vector + 4);
        std.io* allocator = (std.io*)((byte*)vector + 12);
        // The test is whether value lies in [first, last). The byte distance shifted right by 3
        // gives its index in 8-byte elements; value at first + 24 gives index 3.
        if ((byte*)value < last && first <= (byte*)value) {
            long index = ((byte*)value - first) >> 3;
            if (last == *(byte**)((byte*)vector + 8)) {
                VectorReserve(vector, 1u);
            }
            // The element is re-read at first + index * 8 from storage that may have been
            // reallocated, and is passed to bpa for the end slot.
            bpa(allocator, *(boost.iq**)((byte*)vector + 4), (boost.iq*)(*(byte**)vector + index * 8));
        } else {
            if (last == *(byte**)((byte*)vector + 8)) {
                VectorReserve(vector, 1u);
            }
            // A value outside the vector cannot move during reallocation, so it is passed to bpb
            // as is.
            bpb(allocator, *(boost.iq**)((byte*)vector + 4), value);
        }
        *(byte**)((byte*)vector + 4) += 8;
    }

    /// <summary>
    /// The vector's allocator sits at offset 12, after the first, last and end pointers.
    /// </summary>
    internal static boost.iq* UninitializedCopy(std.im* vector, boost.iq* first, boost.iq* last, boost.iq* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.io*)((byte*)vector + 12), 0, tag);
    }

    internal static void* GetDeleter(boost.detail.ix* holder, type_info* type) {
        return null;
    }

    /// <summary>
    /// Swaps in a fresh payload whose wide slot is null and returns that slot's address. A callee
    /// can write a new BSTR there, and the payload then owns it. BstrAttach raises if the
    /// allocation fails.
    /// </summary>
    internal static char** BstrGetAddress(_bstr_t* bstr) {
        BstrAttach(bstr, null);
        return *(char***)bstr;
    }

    /// <summary>
    /// Fills a 96-byte bar, matching the stride used by UninitializedFill. With an OLE date of 0
    /// the product is 0, adding 0.5 truncates back to 0, and the stored time is 5992643520000000 ×
    /// 100. All price and volume fields are zero, and the int at offset 80 is set to 256.
    /// </summary>
    internal static ITS_DataSeriesBuffer.SBar* SBarConstruct(ITS_DataSeriesBuffer.SBar* bar) {
        double oleDate = 0d;
        *(long*)bar = ((long)(oleDate * 8.64e+09 + 0.5) + 5992643520000000L) * 100L;
        *(double*)((byte*)bar + 8) = 0d;
        *(double*)((byte*)bar + 16) = 0d;
        *(double*)((byte*)bar + 24) = 0d;
        *(double*)((byte*)bar + 32) = 0d;
        *(long*)((byte*)bar + 40) = 0L;
        *(long*)((byte*)bar + 48) = 0L;
        *(long*)((byte*)bar + 56) = 0L;
        *(long*)((byte*)bar + 64) = 0L;
        *(long*)((byte*)bar + 72) = 0L;
        *(int*)((byte*)bar + 80) = 256;
        *(int*)((byte*)bar + 84) = 0;
        *(int*)((byte*)bar + 88) = 0;
        *(int*)((byte*)bar + 92) = 0;
        return bar;
    }

    /// <summary>
    /// Destroys the exception through its std.exception base.
    /// </summary>
    internal static void DestroyException(boost.escaped_list_error* exception) {
        DestroyException((std.exception*)exception);
    }

    /// <summary>
    /// Only the part at offset 8 of the iterator is torn down, through bpx.
    /// </summary>
    internal static void DestroyTokenIterator(boost.jo* iterator) {
        bpx((boost.jm*)((byte*)iterator + 8));
    }

    /// <summary>
    /// Returns the int stored at offset 8 of the parameter block.
    /// </summary>
    internal static int CustomParamsCount(custom_params.CCustomParams* parameters) {
        return *(int*)((byte*)parameters + 8);
    }

    /// <summary>
    /// Divides seconds by 86400 to get days; for example, 43200 gives 0.5.
    /// </summary>
    internal static double SecondsToDays(double time) {
        return time / 86400d;
    }

    /// <summary>
    /// Reads left, top, right and bottom from offsets 0, 4, 8 and 12. Example: (10, 20, 110, 70)
    /// gives width 100 and height 50.
    /// </summary>
    internal static System.Drawing.RectangleF RectToRectangleF(tagRECT* rect) {
        return System.Drawing.RectangleF.FromLTRB(*(int*)rect, *(int*)((byte*)rect + 4), *(int*)((byte*)rect + 8), *(int*)((byte*)rect + 12));
    }

    /// <summary>
    /// Reinterprets the parameters as the jv tree and destroys it.
    /// </summary>
    internal static void DestroyCustomParams(custom_params.CCustomParams* parameters) {
        DestroyTree((std.jv*)parameters);
    }

    /// <summary>
    /// Creates a new managed price series over the native host for the given data number.
    /// </summary>
    internal static PriceSeries CreatePriceSeries(void* host, int dataNumber) {
        return new PriceSeriesImpl(host, dataNumber);
    }

    /// <summary>
    /// Initializes the COM pointer slot to null.
    /// </summary>
    internal static jt* ComPtrConstruct(jt* pointer) {
        *(int*)pointer = 0;
        return pointer;
    }

    internal static void DestroyVector(std.wstring_vector* vector) {
        VectorTidy(vector);
    }

    /// <summary>
    /// A value inside the vector is located again by index after VectorReserve may grow the storage. The new
    /// slot is set to an empty wide string before StringAssign copies into it.
    /// </summary>
    internal static void VectorPushBack(std.wstring_vector* vector, std.wstring* value) {
        byte* first = *(byte**)vector;
        byte* last = *(byte**)((byte*)vector + 4);
        bool inside = (byte*)value < last && first <= (byte*)value;
        // The index is counted in 28-byte strings; value at first + 56 gives index 2.
        long index = inside ? ((byte*)value - first) / 28 : 0;
        if (last == *(byte**)((byte*)vector + 8)) {
            VectorReserve(vector, 1u);
        }
        std.wstring* source = inside ? (std.wstring*)(*(byte**)vector + index * 28) : value;
        std.wstring* target = *(std.wstring**)((byte*)vector + 4);
        if (target != null) {
            *(int*)((byte*)target + 20) = 7;
            *(int*)((byte*)target + 16) = 0;
            *(short*)target = 0;
            // Offset 0 and count uint.MaxValue copy the whole source into the new slot.
            StringAssign(target, source, 0u, uint.MaxValue);
        }
        *(byte**)((byte*)vector + 4) += 28;
    }

    /// <summary>
    /// The end iterator is the tree's head node pointer at offset 4.
    /// </summary>
    internal static std.jw* MapEnd(std.jv* map, std.jw* result) {
        *(int*)result = *(int*)((byte*)map + 4);
        return result;
    }

    /// <summary>
    /// Advances in place and returns the same iterator, as a pre-increment would.
    /// </summary>
    internal static std.jk* IteratorIncrement(std.jk* iterator) {
        IteratorIncrement((std.jx*)iterator);
        return iterator;
    }

    /// <summary>
    /// Two iterators are equal when they point at the same node.
    /// </summary>
    internal static bool IteratorEquals(std.jk* left, std.jk* right) {
        return *(int*)left == *(int*)right;
    }

    /// <summary>
    /// Frees the storage with no per-element destruction step.
    /// </summary>
    internal static void VectorTidy(std.kb* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// Frees the handle at offset 0 and zeroes the slot, like the hd overload.
    /// </summary>
    internal static void FreeHandle(kc* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Casts the handle target to CChartCustomDraw.
    /// </summary>
    internal static PowerLanguage.details.CChartCustomDraw CustomDrawFromHandle(kc* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PowerLanguage.details.CChartCustomDraw)handle.Target;
    }

    /// <summary>
    /// Frees the handle at offset 0 and zeroes the slot.
    /// </summary>
    internal static void FreeHandle(ke* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Casts the handle target to DrawDataEnviroment.
    /// </summary>
    internal static PowerLanguage.details.DrawDataEnviroment DrawEnvironmentFromHandle(ke* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PowerLanguage.details.DrawDataEnviroment)handle.Target;
    }

    /// <summary>
    /// Raises E_POINTER instead of returning a null interface. AttributeSeries2,
    /// SeriesAttributesRead and ComUnknown follow the same rule.
    /// </summary>
    internal static ITS_MCDataStorage.IAttributePriceSeries* AttributeSeries(js* pointer) {
        ITS_MCDataStorage.IAttributePriceSeries* value = *(ITS_MCDataStorage.IAttributePriceSeries**)pointer;
        if (value == null) {
            _com_issue_error(E_POINTER);
        }
        return value;
    }

    internal static ITS_MCDataStorage.IAttributePriceSeries2* AttributeSeries2(kh* pointer) {
        ITS_MCDataStorage.IAttributePriceSeries2* value = *(ITS_MCDataStorage.IAttributePriceSeries2**)pointer;
        if (value == null) {
            _com_issue_error(E_POINTER);
        }
        return value;
    }

    /// <summary>
    /// A non-zero nullValue raises E_POINTER. Otherwise the method reports whether the stored
    /// pointer is set.
    /// </summary>
    internal static bool ComPtrNotNull(kh* pointer, int nullValue) {
        if (nullValue != 0) {
            _com_issue_error(E_POINTER);
        }
        return *(int*)pointer != 0;
    }

    internal static PowerLanguage.ITS_mcdam.ImcSeriaAttributesRead* SeriesAttributesRead(ki* pointer) {
        PowerLanguage.ITS_mcdam.ImcSeriaAttributesRead* value = *(PowerLanguage.ITS_mcdam.ImcSeriaAttributesRead**)pointer;
        if (value == null) {
            _com_issue_error(E_POINTER);
        }
        return value;
    }

    /// <summary>
    /// True when the stored interface pointer is non-null.
    /// </summary>
    internal static bool ComPtrIsSet(ki* pointer) {
        return *(int*)pointer != 0;
    }

    /// <summary>
    /// Leaves the critical section whose pointer the guard holds at offset 0.
    /// </summary>
    internal static void LeaveGuard(CritSecHelper.kl* guard) {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)guard);
    }

    /// <summary>
    /// The int key occupies offset 0 (see PairKey) and the variant follows at 8; only the variant
    /// needs clearing.
    /// </summary>
    internal static void DestroyVariantPair(std.jy* pair) {
        VariantClear((tagVARIANT*)((byte*)pair + 8));
    }

    /// <summary>
    /// Tidies each 28-byte wide string before the storage is freed.
    /// </summary>
    internal static void VectorTidy(std.wstring_vector* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            byte* last = *(byte**)((byte*)vector + 4);
            for (byte* item = *(byte**)vector; item != last; item += 28) {
                StdStringTidy((std.wstring*)item);
            }
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// Uses the same traversal as the hb EraseSubtree. Here the nil flag is at 41, and the value
    /// starts at 16 (NodeValue) with its variant at +8, which puts it at offset 24.
    /// </summary>
    internal static void EraseSubtree(std.jv* tree, std.kv._Node* root) {
        while (*((byte*)root + 41) == 0) {
            EraseSubtree(tree, *(std.kv._Node**)((byte*)root + 8));
            std.kv._Node* left = *(std.kv._Node**)root;
            VariantClear((tagVARIANT*)((byte*)root + 24));
            @delete(root);
            root = left;
        }
    }

    /// <summary>
    /// The head's right slot at offset 8 holds the rightmost node.
    /// </summary>
    internal static std.kv._Node** TreeRightmost(std.jv* tree) {
        return (std.kv._Node**)(*(byte**)((byte*)tree + 4) + 8);
    }

    /// <summary>
    /// The root is kept in the head's parent slot.
    /// </summary>
    internal static std.kv._Node** TreeRoot(std.jv* tree) {
        return (std.kv._Node**)(*(byte**)((byte*)tree + 4) + 4);
    }

    internal static void DeleteTreeHead(std.kw* tree) {
        @delete(*(void**)((byte*)tree + 4));
    }

    /// <summary>
    /// The key is the first int of the value at offset 16, which matches PairKey reading offset 0
    /// of the pair.
    /// </summary>
    internal static int* NodeKey(std.kv._Node* node) {
        return (int*)((byte*)node + 16);
    }

    internal static bool IntLess(std.jl* comparer, int* left, int* right) {
        return *left < *right;
    }

    /// <summary>
    /// The iterator's only field is the node pointer.
    /// </summary>
    internal static std.kv._Node* IteratorNode(std.jx* iterator) {
        return *(std.kv._Node**)iterator;
    }

    /// <summary>
    /// Frees the storage and resets the pointers; elements are not destroyed one by one.
    /// </summary>
    internal static void VectorRelease(std.kb* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// Tidies each 28-byte wide string in [first, last) without freeing the storage.
    /// </summary>
    internal static void DestroyRange(std.wstring_vector* vector, std.wstring* first, std.wstring* last) {
        for (byte* item = (byte*)first; item != (byte*)last; item += 28) {
            StdStringTidy((std.wstring*)item);
        }
    }

    internal static void Deallocate(std.wstring_allocator* allocator, std.wstring* where, uint count) {
        @delete(where);
    }

    /// <summary>
    /// Acts only while the valid flag at 96 is zero. It clears byte 84, then marks the iterator
    /// valid only if the positions at 88 and 92 differ and ParseNextToken writes a token into the
    /// wide string at 100. An exhausted range stays invalid, which TokenIteratorEquals treats as
    /// the end state.
    /// </summary>
    internal static void TokenIteratorInitialize(boost.jp* iterator) {
        if (*((byte*)iterator + 96) == 0) {
            *((sbyte*)iterator + 84) = 0;
            std.aa* next = (std.aa*)((byte*)iterator + 88);
            std.aa* end = (std.aa*)((byte*)iterator + 92);
            bool valid = *(int*)next != *(int*)end && ParseNextToken((boost.jm*)iterator, next, *end, (std.wstring*)((byte*)iterator + 100));
            *(bool*)((byte*)iterator + 96) = valid;
        }
    }

    internal static sbyte* NodeIsNil(std.kv._Node* node) {
        return (sbyte*)node + 41;
    }

    internal static std.kv._Node** NodeLeft(std.kv._Node* node) {
        return (std.kv._Node**)node;
    }

    internal static std.kv._Node** NodeParent(std.kv._Node* node) {
        return (std.kv._Node**)((byte*)node + 4);
    }

    internal static std.kv._Node** NodeRight(std.kv._Node* node) {
        return (std.kv._Node**)((byte*)node + 8);
    }

    internal static std.jy* NodeValue(std.kv._Node* node) {
        return (std.jy*)((byte*)node + 16);
    }

    internal static void Deallocate(std.kx* allocator, std.kv._Node* node, uint count) {
        @delete(node);
    }

    /// <summary>
    /// Returns the slot just past the filled elements at a 96-byte stride; count 3 returns where +
    /// 288.
    /// </summary>
    internal static ITS_DataSeriesBuffer.SBar* UninitializedFill(std.kb* vector, ITS_DataSeriesBuffer.SBar* where, uint count, ITS_DataSeriesBuffer.SBar* value) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        UninitializedFill(where, count, value, (std.kp*)((byte*)vector + 12), 0, tag);
        return (ITS_DataSeriesBuffer.SBar*)((byte*)where + count * 96u);
    }

    /// <summary>
    /// In this node layout the color byte is at 40 and the nil flag is at 41.
    /// </summary>
    internal static sbyte* NodeColor(std.kv._Node* node) {
        return (sbyte*)node + 40;
    }

    /// <summary>
    /// Moves one node per call to IteratorIncrement or IteratorDecrement. An offset of 0 does
    /// nothing, and -2 steps back twice.
    /// </summary>
    internal static void IteratorAdvance(std.jk* where, int offset) {
        for (; 0 < offset; offset--) {
            IteratorIncrement((std.jx*)where);
        }
        for (; offset < 0; offset++) {
            IteratorDecrement((std.jx*)where);
        }
    }

    internal static std.jy* AddressOf(std.jy* value) {
        return value;
    }

    /// <summary>
    /// Clears only the variant; the int key needs no cleanup.
    /// </summary>
    internal static void Destroy(std.ks* allocator, std.jy* where) {
        VariantClear((tagVARIANT*)((byte*)where + 8));
    }

    /// <summary>
    /// The key is the first int of the pair.
    /// </summary>
    internal static int* PairKey(std.jy* pair) {
        return (int*)pair;
    }

    /// <summary>
    /// Passes the vector's allocator, stored at offset 12, to the generic copy.
    /// </summary>
    internal static std.wstring* UninitializedCopy(std.wstring_vector* vector, std.wstring* first, std.wstring* last, std.wstring* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.wstring_allocator*)((byte*)vector + 12), 0, tag);
    }

    /// <summary>
    /// Passes the part of the coclass at offset 4 to bwe and returns its result.
    /// </summary>
    internal static uint ReleaseCoclass(atl_coclass_helper.details.ky* coclass) {
        return bwe((ATL.ln*)((byte*)coclass + 4));
    }

    internal static std.jk* IteratorDecrement(std.jk* iterator) {
        IteratorDecrement((std.jx*)iterator);
        return iterator;
    }

    /// <summary>
    /// Two valid iterators are equal when both positions at 88 and 92 match. Otherwise they are
    /// equal only when both are invalid, so any two exhausted iterators compare equal whatever
    /// their positions.
    /// </summary>
    internal static bool TokenIteratorEquals(boost.jp* left, boost.jp* right) {
        byte rightValid = *((byte*)right + 96);
        if (rightValid != 0 && *((byte*)left + 96) != 0) {
            return *(int*)((byte*)right + 88) == *(int*)((byte*)left + 88) && *(int*)((byte*)right + 92) == *(int*)((byte*)left + 92);
        }
        return rightValid == *((byte*)left + 96);
    }

    /// <summary>
    /// Copies into the slot only when it is not null.
    /// </summary>
    internal static void Construct(std.ks* allocator, std.jy* where, std.jy* value) {
        if (where != null) {
            PairCopy(where, value);
        }
    }

    internal static void Destroy(std.wstring_allocator* allocator, std.wstring* where) {
        StdStringTidy(where);
    }

    /// <summary>
    /// Empties the slot first, then StringMoveAssign takes over value's contents and leaves value
    /// with size and capacity 0.
    /// </summary>
    internal static void Construct(std.wstring_allocator* allocator, std.wstring* where, std.wstring* value) {
        if (where != null) {
            *(int*)((byte*)where + 20) = 7;
            *(int*)((byte*)where + 16) = 0;
            *(short*)where = 0;
            StringMoveAssign(where, value);
        }
    }

    /// <summary>
    /// Copies the int key, then runs VariantInit before VariantCopy, because VariantCopy clears its
    /// destination and must not see uninitialized bytes. A negative HRESULT is raised.
    /// </summary>
    internal static std.jy* PairCopy(std.jy* pair, std.jy* other) {
        *(int*)pair = *(int*)other;
        tagVARIANT* variant = (tagVARIANT*)((byte*)pair + 8);
        VariantInit(variant);
        int result = VariantCopy(variant, (tagVARIANT*)((byte*)other + 8));
        if (result < 0) {
            _com_issue_error(result);
        }
        return pair;
    }

    internal static void DestroyException(std.ios_base.failure* exception) {
        DestroyException((std.exception*)exception);
    }

    internal static void DestroyException(std.system_error* exception) {
        DestroyException((std.exception*)exception);
    }

    /// <summary>
    /// Writes count copies of ch from offset onward, without changing the size. The range [offset,
    /// offset + count) must already lie inside the buffer.
    /// </summary>
    internal static void WideCharFill(std.wstring* str, uint offset, uint count, char ch) {
        char* buffer = 8u <= *(uint*)((byte*)str + 20) ? *(char**)str : (char*)str;
        for (uint i = 0u; i < count; i++) {
            buffer[offset + i] = ch;
        }
    }

    /// <summary>
    /// The critical section lies at offset 4 of the module, with an initialized flag 24 bytes past
    /// its start. The flag is cleared before DeleteCriticalSection, so a second call does nothing.
    /// </summary>
    internal static void DestroyAutoCriticalSection(ATL.ln* module) {
        _RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((byte*)module + 4);
        byte* initialized = (byte*)section + 24;
        if (*initialized != 0) {
            *initialized = 0;
            DeleteCriticalSection(section);
        }
    }

    /// <summary>
    /// Compares the GUID's four 32-bit words with fixed constants and returns 1 or 0 as an int.
    /// </summary>
    internal static int IsIUnknownGuid(_GUID* guid) {
        int* parts = (int*)guid;
        return parts[0] == 0 && parts[1] == 0 && parts[2] == 192 && parts[3] == 1174405120 ? 1 : 0;
    }

    /// <summary>
    /// Compares the two 16-byte GUIDs word by word and returns 1 only when all four words are
    /// equal.
    /// </summary>
    internal static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
        int* left = (int*)rguid1;
        int* right = (int*)rguid2;
        return left[0] == right[0] && left[1] == right[1] && left[2] == right[2] && left[3] == right[3] ? 1 : 0;
    }

    /// <summary>
    /// Any negative HRESULT from VariantClear is raised.
    /// </summary>
    internal static tagVARIANT* VariantClearChecked(_variant_t* variant) {
        int result = VariantClear((tagVARIANT*)variant);
        if (result < 0) {
            _com_issue_error(result);
        }
        return (tagVARIANT*)variant;
    }

    internal static _variant_t* VariantCopyChecked(_variant_t* variant, tagVARIANT* source) {
        int result = VariantCopy((tagVARIANT*)variant, source);
        if (result < 0) {
            _com_issue_error(result);
        }
        return variant;
    }

    /// <summary>
    /// Runs VariantInit before VariantCopy, as in PairCopy, so the fresh destination is valid. A
    /// failed copy raises.
    /// </summary>
    internal static _variant_t* VariantConstruct(_variant_t* variant, _variant_t* source) {
        VariantInit((tagVARIANT*)variant);
        int result = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)source);
        if (result < 0) {
            _com_issue_error(result);
        }
        return variant;
    }

    internal static void DestroyException(std.runtime_error* exception) {
        DestroyException((std.exception*)exception);
    }

    /// <summary>
    /// A source with capacity below 8 keeps its characters inline, so size × 2 + 2 bytes are
    /// copied, terminator included; size 3 copies 8 bytes. A longer source hands over its heap
    /// pointer, which is then nulled in the source. In both cases size and capacity are copied
    /// across and the source's are set to 0.
    /// </summary>
    internal static std.wstring* StringMoveAssign(std.wstring* str, std.wstring* other) {
        if (str != other) {
            StdStringTidy(str);
            if (*(uint*)((byte*)other + 20) < 8u) {
                memmove(str, other, (uint)(*(int*)((byte*)other + 16) * 2 + 2));
            } else {
                *(void**)str = *(void**)other;
                *(void**)other = null;
            }
            *(int*)((byte*)str + 16) = *(int*)((byte*)other + 16);
            *(int*)((byte*)str + 20) = *(int*)((byte*)other + 20);
            *(int*)((byte*)other + 16) = 0;
            *(int*)((byte*)other + 20) = 0;
        }
        return str;
    }

    /// <summary>
    /// The stub's lifecycle and setter entry points do nothing, and its interface and input lookups
    /// return null.
    /// </summary>
    internal static void FunctionStubStart(ManagedStudies.details._function_stub* stub) {
    }

    internal static void* FunctionStubGetInterface(ManagedStudies.details._function_stub* stub) {
        return null;
    }

    internal static void FunctionStubInitVariables(ManagedStudies.details._function_stub* stub, _ELAPI_.variables.IInitIndexes* indexes, uint* count) {
    }

    internal static void FunctionStubStop(ManagedStudies.details._function_stub* stub) {
    }

    internal static void FunctionStubSetDataStream(ManagedStudies.details._function_stub* stub, uint dataStream) {
    }

    internal static void FunctionStubSetMaxBarsBack(ManagedStudies.details._function_stub* stub, uint value) {
    }

    internal static void FunctionStubSetBarsBack(ManagedStudies.details._function_stub* stub, uint value) {
    }

    internal static void FunctionStubCalculate(ManagedStudies.details._function_stub* stub) {
    }

    internal static void FunctionStubSetSeries(ManagedStudies.details._function_stub* stub, bool value) {
    }

    internal static void FunctionStubSetCalculated(ManagedStudies.details._function_stub* stub, bool value) {
    }

    internal static void FunctionStubDestroy(ManagedStudies.details._function_stub* stub) {
    }

    internal static void FunctionStubSetIndex(ManagedStudies.details._function_stub* stub, uint value) {
    }

    internal static _InputValInfo* FunctionStubInputAt(ManagedStudies.details._function_stub* stub, uint index) {
        return null;
    }

    internal static _InputValInfo* FunctionStubFirstInput(ManagedStudies.details._function_stub* stub) {
        return null;
    }

    internal static _InputValInfo* FunctionStubLastInput(ManagedStudies.details._function_stub* stub) {
        return null;
    }

    /// <summary>
    /// Returns a pointer to the double slot at offset 20 of the stub.
    /// </summary>
    internal static double* FunctionStubValue(ManagedStudies.details._function_stub* stub) {
        return (double*)((byte*)stub + 20);
    }

    internal static void FunctionStubInitVariables(ManagedStudies.details._function_stub* stub) {
    }

    /// <summary>
    /// Returns a pointer to the uint at offset 16 of the stub.
    /// </summary>
    internal static uint* FunctionStubIndex(ManagedStudies.details._function_stub* stub) {
        return (uint*)((byte*)stub + 16);
    }

    /// <summary>
    /// Clears the target of the handle read from offset 16, but keeps the handle allocated.
    /// </summary>
    internal static void FunctionStubClearManaged(ManagedStudies.details._function_stub* stub) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)stub + 16)));
        handle.Target = null;
    }

    /// <summary>
    /// Allocates 32 bytes and constructs the stub with FunctionStubConstruct. If that throws, the raw block is freed.
    /// A failed allocation returns null instead of raising.
    /// </summary>
    internal static ManagedStudies.details._function_stub* CreateFunctionStub(CStudyControl master, IFunctionManageEx owner, bool isSeries) {
        // The native host comes from the host_id of master.Host.
        IBaseStudy* host = (IBaseStudy*)HostPointer(master.Host);
        ManagedStudies.details._function_stub* memory = (ManagedStudies.details._function_stub*)@new(32u);
        ManagedStudies.details._function_stub* stub = null;
        if (memory != null) {
            bool constructed = false;
            try {
                // The parent host pointer comes from master.parent_host_id.
                stub = FunctionStubConstruct(memory, owner, host, isSeries, master.parent_host_id.ToPointer());
                constructed = true;
            } finally {
                if (!constructed) {
                    @delete(memory);
                }
            }
        }
        return stub;
    }

    /// <summary>
    /// Compares dataStream with the value at offset 20 minus one, with 0 kept at 0. Counts 0 and 1
    /// both match stream 0, and count 3 matches stream 2.
    /// </summary>
    internal static bool FunctionStubUsesDataStream(ManagedStudies.details._function_stub* stub, int dataStream) {
        uint count = *(uint*)((byte*)stub + 20);
        uint last = count > 0u ? count - 1u : 0u;
        return (int)last == dataStream;
    }

    internal static void FreeHandle(ls* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Casts the target of the handle at offset 0 to IFunctionManageEx.
    /// </summary>
    internal static IFunctionManageEx FunctionOwnerFromHandle(ls* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (IFunctionManageEx)handle.Target;
    }

    /// <summary>
    /// Setting the index does nothing. The variable count is always 0 and allocation always returns
    /// null.
    /// </summary>
    internal static void FunctionBaseSetIndex(IFunctionBase* function, uint index) {
    }

    internal static uint VariableCount(_ELAPI_.variables.IVariableManage* manager) {
        return 0u;
    }

    internal static void* VariableAllocate(_ELAPI_.variables.IVariableManage* manager, void* owner, int type, int size) {
        return null;
    }

    /// <summary>
    /// Only a single style value maps to a native code. Regular and any combination such as Bold |
    /// Italic fall through to -1.
    /// </summary>
    internal static int FontStyleToNative(System.Drawing.FontStyle style) {
        switch (style) {
        case System.Drawing.FontStyle.Bold:
            return 1;
        case System.Drawing.FontStyle.Italic:
            return 2;
        case System.Drawing.FontStyle.Underline:
            return 4;
        case System.Drawing.FontStyle.Strikeout:
            return 3;
        }
        return -1;
    }

    /// <summary>
    /// Packs R into the low byte, G into the next byte and B into bits 16 to 23, dropping alpha.
    /// For example, R 0x10, G 0x20, B 0x30 gives 0x302010. Empty and Transparent map to -1.
    /// </summary>
    internal static int ColorToNative(System.Drawing.Color color) {
        if (System.Drawing.Color.Empty != color && System.Drawing.Color.Transparent != color) {
            return color.R | (color.G << 8) | (color.B << 16);
        }
        return -1;
    }

    /// <summary>
    /// Undoes ColorToNative: -1 gives Empty, and otherwise 0x302010 gives R 0x10, G 0x20, B 0x30
    /// with full alpha.
    /// </summary>
    internal static System.Drawing.Color NativeToColor(int color) {
        if (-1 == color) {
            return System.Drawing.Color.Empty;
        }
        return System.Drawing.Color.FromArgb((byte)color, (byte)((ushort)color >> 8), (byte)(color >> 16));
    }

    /// <summary>
    /// Returns Empty only when the date is negative and barNumber is -1. A date of 0 or below
    /// leaves Time at its default, and positive dates go through DateTime.FromOADate. Example: (0,
    /// 5.0, 7) gives a default Time, bar 7 and price 5.
    /// </summary>
    internal static ChartPoint ToChartPoint(double oleDate, double price, int barNumber) {
        if (0d > oleDate && barNumber == -1) {
            return ChartPoint.Empty;
        }
        ChartPoint point = default(ChartPoint);
        if (0d < oleDate) {
            point.Time = DateTime.FromOADate(oleDate);
        }
        point.BarNumber = barNumber;
        point.Price = price;
        return point;
    }

    /// <summary>
    /// Writes the point's time as an OLE date and its price into the two out slots; the bar number
    /// is not written.
    /// </summary>
    internal static void FromChartPoint(ChartPoint coord, double* oleDate, double* price) {
        *oleDate = coord.Time.ToOADate();
        *price = coord.Price;
    }

    internal static void DestroyException(std.logic_error* exception) {
        DestroyException((std.exception*)exception);
    }

    internal static void DestroyException(std.out_of_range* exception) {
        DestroyException((std.exception*)exception);
    }

    /// <summary>
    /// Uses the same erase pattern again. The nil flag is at 45, and each value is an ID pair at
    /// offset 12 whose string is tidied before the node is freed.
    /// </summary>
    internal static void EraseSubtree(std.mt* tree, std.nb._Node* root) {
        while (*((byte*)root + 45) == 0) {
            EraseSubtree(tree, *(std.nb._Node**)((byte*)root + 8));
            std.nb._Node* left = *(std.nb._Node**)root;
            StdStringTidy((ITS_StudyEdit.IDPair*)((byte*)root + 12));
            @delete(root);
            root = left;
        }
    }

    internal static std.nb._Node** TreeRoot(std.mt* tree) {
        return (std.nb._Node**)(*(byte**)((byte*)tree + 4) + 4);
    }

    internal static void DeleteTreeHead(std.nc* tree) {
        @delete(*(void**)((byte*)tree + 4));
    }

    /// <summary>
    /// In this node layout the color byte is at 44 and the nil flag is at 45.
    /// </summary>
    internal static sbyte* NodeColor(std.nb._Node* node) {
        return (sbyte*)node + 44;
    }

    internal static sbyte* NodeIsNil(std.nb._Node* node) {
        return (sbyte*)node + 45;
    }

    internal static std.nb._Node** NodeLeft(std.nb._Node* node) {
        return (std.nb._Node**)node;
    }

    internal static std.nb._Node** NodeParent(std.nb._Node* node) {
        return (std.nb._Node**)((byte*)node + 4);
    }

    internal static std.nb._Node** NodeRight(std.nb._Node* node) {
        return (std.nb._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// The ID pair starts at 12, directly after the three link pointers.
    /// </summary>
    internal static ITS_StudyEdit.IDPair* NodeValue(std.nb._Node* node) {
        return (ITS_StudyEdit.IDPair*)((byte*)node + 12);
    }

    internal static void Deallocate(std.nd* allocator, std.nb._Node* node, uint count) {
        @delete(node);
    }

    internal static ITS_StudyEdit.IDPair* AddressOf(ITS_StudyEdit.IDPair* value) {
        return value;
    }

    /// <summary>
    /// Tidies the ID pair's string in place without freeing the slot.
    /// </summary>
    internal static void Destroy(std.na* allocator, ITS_StudyEdit.IDPair* where) {
        StdStringTidy(where);
    }

    /// <summary>
    /// Both Construct and ConstructMoved copy-construct the pair; neither moves out of value.
    /// </summary>
    internal static void Construct(std.na* allocator, ITS_StudyEdit.IDPair* where, ITS_StudyEdit.IDPair* value) {
        if (where != null) {
            CopyConstruct(where, value);
        }
    }

    internal static void ConstructMoved(std.na* allocator, ITS_StudyEdit.IDPair* where, ITS_StudyEdit.IDPair* value) {
        if (where != null) {
            CopyConstruct(where, value);
        }
    }

    internal static void DestroyTree(std.qc* tree) {
        DestroyTree((std.qo*)tree);
    }

    /// <summary>
    /// The EEServerProxy handle is stored at offset 8 of the server; this returns the proxy's
    /// current assembly path.
    /// </summary>
    internal static string ServerAssemblyPath(ManagedStudies.CSimpleCServ* server) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)server + 8)));
        return ((EEServerProxy)handle.Target).CurrentAssemblyPath;
    }

    /// <summary>
    /// For qf and qg the variant sits at offset 8. The other bound types below hold it at offset 0.
    /// </summary>
    internal static void DestroyBoundVariant(boost._bi.qf* bound) {
        VariantClear((tagVARIANT*)((byte*)bound + 8));
    }

    internal static void DestroyBoundVariant(boost._bi.qg* bound) {
        VariantClear((tagVARIANT*)((byte*)bound + 8));
    }

    internal static void DestroyBoundVariant(boost._bi.qh* bound) {
        VariantClear((tagVARIANT*)bound);
    }

    internal static void DestroyBoundVariant(boost._bi.qi* bound) {
        VariantClear((tagVARIANT*)bound);
    }

    internal static void DestroyBoundVariant(boost._bi.qj* bound) {
        VariantClear((tagVARIANT*)bound);
    }

    internal static void DestroyBoundVariant(boost._bi.ql* bound) {
        VariantClear((tagVARIANT*)bound);
    }

    /// <summary>
    /// Assembly references are refreshed before the proxy's Techs collection is passed to ccw.
    /// </summary>
    internal static void RefreshServer(ManagedStudies.CSimpleCServ* server) {
        UpdateAssemblyReferences(server);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)server + 8)));
        EEServerProxy proxy = (EEServerProxy)handle.Target;
        ccw(server, proxy.Techs);
    }

    /// <summary>
    /// The proxy handle is at offset 8 and the resolver handle at offset 56 of the server. The cast
    /// throws if TotalTechReferences is not an IEnumerable&lt;string&gt;.
    /// </summary>
    internal static void UpdateAssemblyReferences(ManagedStudies.CSimpleCServ* server) {
        GCHandle proxyHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)server + 8)));
        EEServerProxy proxy = (EEServerProxy)proxyHandle.Target;
        GCHandle resolverHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)server + 56)));
        ((ExtAsmResolver)resolverHandle.Target).AssemblyRefs = (IEnumerable<string>)proxy.Proxy.TotalTechReferences;
    }

    internal static void VectorTidy(std.qm* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// Frees the handle at offset 0 and zeroes the slot; ServerProxyFromHandle on the same root
    /// then throws.
    /// </summary>
    internal static void FreeHandle(gz* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    internal static EEServerProxy ServerProxyFromHandle(gz* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (EEServerProxy)handle.Target;
    }

    internal static void FreeHandle(qp* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    internal static void FreeHandle(qq* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Destroys the SStudyParamsEx elements in [first, last) before the storage is freed.
    /// </summary>
    internal static void VectorTidy(std.qa* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            DestroyRange(vector, *(SStudyParamsEx**)vector, *(SStudyParamsEx**)((byte*)vector + 4));
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void DeleteTreeHead(std.qv* tree) {
        @delete(*(void**)((byte*)tree + 4));
    }

    internal static void Deallocate(std.qs* allocator, SStudyParamsEx* where, uint count) {
        @delete(where);
    }

    /// <summary>
    /// The root is kept in the head's parent slot, following the same head layout as the other
    /// trees.
    /// </summary>
    internal static std.ra._Node** TreeRoot(std.qo* tree) {
        return (std.ra._Node**)(*(byte**)((byte*)tree + 4) + 4);
    }

    /// <summary>
    /// In this node layout the color byte is at 20, the nil flag at 21, and the value at 12.
    /// </summary>
    internal static sbyte* NodeColor(std.ra._Node* node) {
        return (sbyte*)node + 20;
    }

    internal static sbyte* NodeIsNil(std.ra._Node* node) {
        return (sbyte*)node + 21;
    }

    internal static std.ra._Node** NodeLeft(std.ra._Node* node) {
        return (std.ra._Node**)node;
    }

    internal static std.ra._Node** NodeParent(std.ra._Node* node) {
        return (std.ra._Node**)((byte*)node + 4);
    }

    internal static std.ra._Node** NodeRight(std.ra._Node* node) {
        return (std.ra._Node**)((byte*)node + 8);
    }

    internal static std.qr* NodeValue(std.ra._Node* node) {
        return (std.qr*)((byte*)node + 12);
    }

    internal static void Deallocate(std.rb* allocator, std.ra._Node* node, uint count) {
        @delete(node);
    }

    internal static SStudyParamsEx* UninitializedCopy(std.qa* vector, SStudyParamsEx* first, SStudyParamsEx* last, SStudyParamsEx* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.qs*)((byte*)vector + 12), 0, tag);
    }

    internal static std.qr* AddressOf(std.qr* value) {
        return value;
    }

    internal static void Destroy(std.qy* allocator, std.qr* where) {
        Destroy(where);
    }

    /// <summary>
    /// Copy-constructs the value through the qt layout when the slot is not null.
    /// </summary>
    internal static void Construct(std.qy* allocator, std.qr* where, std.qr* value) {
        if (where != null) {
            CopyConstruct((std.qt*)where, (std.qt*)value);
        }
    }

    internal static void VectorTidy(std.qd* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void Deallocate(std.re* allocator, std.qx* where, uint count) {
        @delete(where);
    }

    /// <summary>
    /// Here the iterators are passed by value and the allocator is taken from offset 12.
    /// </summary>
    internal static NameCoordInfoImpl* UninitializedCopy(std.ms* vector, std.py first, std.py last, NameCoordInfoImpl* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.ng*)((byte*)vector + 12), tag);
    }

    internal static bool ComPtrIsSet(jt* pointer) {
        return *(int*)pointer != 0;
    }

    internal static void DestroyVector(std.rg* vector) {
        VectorTidy(vector);
    }

    internal static void Deallocate(std.rh* allocator, qn* where, uint count) {
        @delete(where);
    }

    /// <summary>
    /// Forwards to cgm without a null check on where.
    /// </summary>
    internal static void Construct(std.ne* allocator, std.nk* where, std.nk* value) {
        cgm(allocator, where, value);
    }

    internal static qn* UninitializedCopy(std.rg* vector, qn* first, qn* last, qn* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.rh*)((byte*)vector + 12), 0, tag);
    }

    /// <summary>
    /// An inside value is re-read by index after VectorReserve may reallocate. The two ints are then copied
    /// into the new end slot.
    /// </summary>
    internal static void VectorPushBack(std.qd* vector, std.qx* value) {
        byte* first = *(byte**)vector;
        byte* last = *(byte**)((byte*)vector + 4);
        bool inside = (byte*)value < last && first <= (byte*)value;
        // Counts 8-byte elements: value at first + 16 gives index 2.
        long index = inside ? ((byte*)value - first) >> 3 : 0;
        if (last == *(byte**)((byte*)vector + 8)) {
            VectorReserve(vector, 1u);
        }
        int* source = inside ? (int*)(*(byte**)vector + index * 8) : (int*)value;
        int* target = *(int**)((byte*)vector + 4);
        if (target != null) {
            target[0] = source[0];
            target[1] = source[1];
        }
        *(byte**)((byte*)vector + 4) += 8;
    }

    /// <summary>
    /// Copies the two ints that make up the element, when the slot is not null.
    /// </summary>
    internal static void Construct(std.re* allocator, std.qx* where, std.qx* value) {
        if (where != null) {
            *(int*)where = *(int*)value;
            *(int*)((byte*)where + 4) = *(int*)((byte*)value + 4);
        }
    }

    internal static std.qx* UninitializedCopy(std.qd* vector, std.qx* first, std.qx* last, std.qx* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.re*)((byte*)vector + 12), 0, tag);
    }

    /// <summary>
    /// Iterators differ when their first int (the position) differs.
    /// </summary>
    internal static bool IteratorNotEquals(std.py* left, std.py* right) {
        return *(int*)left != *(int*)right;
    }

    internal static void Construct(std.ng* allocator, NameCoordInfoImpl* where, NameCoordInfoImpl* value) {
        if (where != null) {
            CopyConstruct(where, value);
        }
    }

    internal static SPosData* UninitializedCopy(std.mr* vector, std.ao first, std.ao last, SPosData* dest) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return UninitializedCopy(first, last, dest, (std.mz*)((byte*)vector + 12), tag);
    }

    internal static bool IteratorNotEquals(std.ao* left, std.ao* right) {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Tidies each 28-byte narrow string before the storage is freed.
    /// </summary>
    internal static void VectorTidy(std.mx* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            byte* last = *(byte**)((byte*)vector + 4);
            for (byte* item = *(byte**)vector; item != last; item += 28) {
                StdStringTidy((std.gd*)item);
            }
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void DestroyVector(std.mx* vector) {
        VectorTidy(vector);
    }

    internal static void VectorTidy(std.mw* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void VectorTidy(std.mr* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void VectorRelease(std.mr* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// NameCoordInfoImpl elements are 168 bytes, each destroyed by Destroy before the block is freed.
    /// </summary>
    internal static void VectorTidy(std.ms* vector) {
        if (*(int*)vector != 0) {
            OrphanAll((std._Container_base0*)vector);
            byte* last = *(byte**)((byte*)vector + 4);
            for (byte* item = *(byte**)vector; item != last; item += 168) {
                Destroy((NameCoordInfoImpl*)item);
            }
            @delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    internal static void DestroyVector(std.ms* vector) {
        VectorTidy(vector);
    }

    /// <summary>
    /// The NameCoordInfoImpl vector starts at offset 4 of the container.
    /// </summary>
    internal static void DestroyNameCoordContainer(NameCoordInfoContainer* container) {
        VectorTidy((std.ms*)((byte*)container + 4));
    }

    internal static void DeleteTreeHead(std.nf* tree) {
        @delete(*(void**)((byte*)tree + 4));
    }

    /// <summary>
    /// Uses the same erase pattern, with the string tidy written inline for the value at offset 12
    /// before each node is freed.
    /// </summary>
    internal static void EraseSubtree(std.mv* tree, std.nj._Node* root) {
        while (*((byte*)root + 53) == 0) {
            EraseSubtree(tree, *(std.nj._Node**)((byte*)root + 8));
            std.nj._Node* left = *(std.nj._Node**)root;
            byte* value = (byte*)root + 12;
            if (16u <= *(uint*)(value + 20)) {
                @delete(*(void**)value);
            }
            *(int*)(value + 20) = 15;
            *(int*)(value + 16) = 0;
            *(sbyte*)value = 0;
            @delete(root);
            root = left;
        }
    }

    internal static std.nj._Node** TreeRoot(std.mv* tree) {
        return (std.nj._Node**)(*(byte**)((byte*)tree + 4) + 4);
    }

    internal static sbyte* NodeColor(std.nj._Node* node) {
        return (sbyte*)node + 52;
    }

    /// <summary>
    /// Uses the same narrow string reset as StdStringTidy, applied to the nk slot.
    /// </summary>
    internal static void Destroy(std.ne* allocator, std.nk* where) {
        if (16u <= *(uint*)((byte*)where + 20)) {
            @delete(*(void**)where);
        }
        *(int*)((byte*)where + 20) = 15;
        *(int*)((byte*)where + 16) = 0;
        *(sbyte*)where = 0;
    }

    internal static std.nk* AddressOf(std.nk* value) {
        return value;
    }

    internal static std.nk* NodeValue(std.nj._Node* node) {
        return (std.nk*)((byte*)node + 12);
    }

    internal static void Deallocate(std.ni* allocator, std.nj._Node* node, uint count) {
        @delete(node);
    }

    internal static sbyte* NodeIsNil(std.nj._Node* node) {
        return (sbyte*)node + 53;
    }

    internal static std.nj._Node** NodeParent(std.nj._Node* node) {
        return (std.nj._Node**)((byte*)node + 4);
    }

    internal static std.nj._Node** NodeRight(std.nj._Node* node) {
        return (std.nj._Node**)((byte*)node + 8);
    }

    internal static std.nj._Node** NodeLeft(std.nj._Node* node) {
        return (std.nj._Node**)node;
    }

    internal static void DestroyMap(std.mh* map) {
        DestroyTree((std.mv*)map);
    }

    internal static IUnknown* ComUnknown(jt* pointer) {
        IUnknown* value = *(IUnknown**)pointer;
        if (value == null) {
            _com_issue_error(E_POINTER);
        }
        return value;
    }

    internal static void FreeHandle(rl* root) {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Performs the same lookup as PortfolioStrategiesOf; both cast the handle at offset 0.
    /// </summary>
    internal static PowerLanguage.Strategy.PortfolioStrategiesCollImpl PortfolioStrategiesFromHandle(rl* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PowerLanguage.Strategy.PortfolioStrategiesCollImpl)handle.Target;
    }

    internal static PowerLanguage.Strategy.PortfolioStrategiesCollImpl PortfolioStrategiesOf(rl* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PowerLanguage.Strategy.PortfolioStrategiesCollImpl)handle.Target;
    }

    /// <summary>
    /// Returns the holder pointer stored at offset 0.
    /// </summary>
    internal static PowerLanguage.Strategy.ComPortfolioManagedHolder* PortfolioHolder(boost.rm* pointer) {
        return *(PowerLanguage.Strategy.ComPortfolioManagedHolder**)pointer;
    }

    /// <summary>
    /// E_NOINTERFACE is tolerated and leaves the pointer as ComPtrQueryInterface set it; any other failure is
    /// raised.
    /// </summary>
    internal static jt* ComPtrAttach(jt* pointer, PowerLanguage.Strategy.ComPortfolioManagedHolder* holder) {
        int result = ComPtrQueryInterface(pointer, holder);
        if (result < 0 && result != E_NOINTERFACE) {
            _com_issue_error(result);
        }
        return pointer;
    }

    internal static uint ReleaseCoclass(atl_coclass_helper.details.rn* coclass) {
        return bwe((ATL.ln*)((byte*)coclass + 4));
    }

    /// <summary>
    /// This narrow form copies size + 1 bytes when capacity is below 16; size 15 copies 16 bytes.
    /// Otherwise it moves the heap pointer, exactly as the wide form does.
    /// </summary>
    internal static std.gd* StringMoveAssign(std.gd* str, std.gd* other) {
        if (str != other) {
            StdStringTidy(str);
            if (*(uint*)((byte*)other + 20) < 16u) {
                memmove(str, other, (uint)(*(int*)((byte*)other + 16) + 1));
            } else {
                *(void**)str = *(void**)other;
                *(void**)other = null;
            }
            *(int*)((byte*)str + 16) = *(int*)((byte*)other + 16);
            *(int*)((byte*)str + 20) = *(int*)((byte*)other + 20);
            *(int*)((byte*)other + 16) = 0;
            *(int*)((byte*)other + 20) = 0;
        }
        return str;
    }

    /// <summary>
    /// This manager accepts any parameters, exposes no adviser, refreshes nothing and never
    /// translates.
    /// </summary>
    internal static bool TopManagerAccepts(ManagedStudies.CSimpleTopManager* manager, SStudyParamsEx* parameters) {
        return true;
    }

    internal static ITS_StudyEdit.IAdviser* TopManagerAdviser(ManagedStudies.CSimpleTopManager* manager) {
        return null;
    }

    internal static void TopManagerRefresh(ManagedStudies.CSimpleTopManager* manager) {
    }

    internal static bool TopManagerTranslate(ManagedStudies.CSimpleTopManager* manager, IELExpressionNode** node, TRANSTR_RES_EX.ITranslatorResultsEx** results, sbyte* text, ITS_StudyEdit.IAttributeInfo* attributes, IELVisitor_V2* visitor) {
        return false;
    }

    /// <summary>
    /// Returns the definition unchanged.
    /// </summary>
    internal static IStudyDefRead* ComposerPassThrough(CStudyDefComposerEmpty* composer, IStudyDefRead* definition) {
        return definition;
    }

    /// <summary>
    /// Throws the stored wrapped exception when one is present. The handle stays allocated and
    /// keeps its target, so a second call throws it again. With no handle or a null target the
    /// method returns normally.
    /// </summary>
    internal static void ExceptionGeneratorRethrow(ManagedStudies.details._ELAPI_exception_Wrap_Generator* generator) {
        int handle = *(int*)generator;
        if (handle != 0 && GCHandle.FromIntPtr(new IntPtr(handle)).Target != null) {
            ManagedStudies.details._ELAPI_exception_Wrap_ pending = (ManagedStudies.details._ELAPI_exception_Wrap_)GCHandle.FromIntPtr(new IntPtr(handle)).Target;
            if (pending != null) {
                throw pending;
            }
        }
    }

    /// <summary>
    /// Wraps the native exception first, then on first use allocates a handle with a null target.
    /// Later calls reuse the handle and replace its target, so only the latest exception is kept
    /// until ExceptionGeneratorDestroy frees it.
    /// </summary>
    internal static void ExceptionGeneratorStore(ManagedStudies.details._ELAPI_exception_Wrap_Generator* generator, _ELAPI_._ELAPI_exception_base* unmanagedException) {
        ManagedStudies.details._ELAPI_exception_Wrap_ wrapped = new ManagedStudies.details._ELAPI_exception_Wrap_(unmanagedException);
        if (*(int*)generator == 0) {
            *(void**)generator = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        }
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)generator));
        handle.Target = wrapped;
    }
}

namespace ManagedStudies
{
    public partial class details {
    }
    public unsafe partial struct CInputProxyFactoryImpl {
    }
    public unsafe partial struct CSimpleCServ {
    }
    public unsafe partial struct CSimpleTopManager {
    }
    public partial class details {
        public unsafe partial struct CInputProxyImpl {
        }
    }
    public partial struct Activator {
    }
    public partial class details {
        public unsafe partial struct _ELAPI_exception_Wrap_Generator {
        }
    }
    public unsafe partial struct CSimpleCServ {
    }
    public partial class details {
        public unsafe partial struct CUserStudyImpl {
        }
    }
    public partial class details {
        public unsafe partial struct _function_stub {
        }
    }
}
