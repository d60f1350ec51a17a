internal unsafe partial class Module1 {
    /// <summary>
    /// Size and capacity are computed in 28-byte strings from the first, last and end pointers at
    /// offsets 4, 8 and 12. With 3 of 4 slots used, the string is constructed in place at first +
    /// 84. With no storage or a full vector, VectorInsert at the end takes over and may reallocate.
    /// </summary>
    internal static void VectorPushBack(STLLight.string_vector* vector, STLLight.@string* value) {
        byte* first = *(byte**)((byte*)vector + 4);
        byte* last = *(byte**)((byte*)vector + 8);
        if (first != null) {
            byte* end = *(byte**)((byte*)vector + 12);
            if ((uint)((last - first) / 28) < (uint)((end - first) / 28)) {
                Construct((STLLight.string_allocator*)vector, (STLLight.@string*)last, value);
                *(byte**)((byte*)vector + 8) = last + 28;
                return;
            }
        }
        VectorInsert(vector, (STLLight.@string*)last, value);
    }

    /// <summary>
    /// Works the same way as the string push-back, with 8-byte elements counted by shifting right
    /// 3.
    /// </summary>
    internal static void VectorPushBack(STLLight.ay* vector, boost.bb* value) {
        byte* first = *(byte**)((byte*)vector + 4);
        byte* last = *(byte**)((byte*)vector + 8);
        if (first != null) {
            byte* end = *(byte**)((byte*)vector + 12);
            if ((uint)((last - first) >> 3) < (uint)((end - first) >> 3)) {
                Construct((STLLight.bd*)vector, (boost.bb*)last, value);
                *(byte**)((byte*)vector + 8) = last + 8;
                return;
            }
        }
        VectorInsert(vector, (boost.bb*)last, value);
    }

    /// <summary>
    /// With no storage the size is 0. Otherwise it is the byte span divided by 28; 84 bytes gives
    /// 3.
    /// </summary>
    internal static uint VectorSize(STLLight.string_vector* vector) {
        byte* first = *(byte**)((byte*)vector + 4);
        if (first == null) {
            return 0u;
        }
        return (uint)((*(byte**)((byte*)vector + 8) - first) / 28);
    }

    /// <summary>
    /// Records where as an index before the four-argument VectorInsert runs, because it may reallocate and leave where
    /// dangling. The result is rebuilt from the first pointer after the call.
    /// </summary>
    internal static STLLight.@string* VectorInsert(STLLight.string_vector* vector, STLLight.@string* where, STLLight.@string* value) {
        byte* first = *(byte**)((byte*)vector + 4);
        int index = 0;
        // For an empty vector the index stays 0, so the result is the new first element.
        if (first != null && (*(byte**)((byte*)vector + 8) - first) / 28 != 0) {
            index = (int)(((byte*)where - first) / 28);
        }
        VectorInsert(vector, where, 1u, value);
        return (STLLight.@string*)(*(byte**)((byte*)vector + 4) + index * 28);
    }

    /// <summary>
    /// Constructs count copies of value at a 28-byte stride and returns the slot past them. Count 0
    /// returns where unchanged.
    /// </summary>
    internal static STLLight.@string* UninitializedFill(STLLight.string_vector* vector, STLLight.@string* where, uint count, STLLight.@string* value) {
        byte* item = (byte*)where;
        for (uint remaining = count; remaining > 0u; remaining--) {
            Construct((STLLight.string_allocator*)vector, (STLLight.@string*)item, value);
            item += 28;
        }
        return (STLLight.@string*)((byte*)where + count * 28u);
    }

    /// <summary>
    /// Null storage gives size 0; otherwise the 8-byte element count is the span shifted right by
    /// 3.
    /// </summary>
    internal static uint VectorSize(STLLight.ay* vector) {
        byte* first = *(byte**)((byte*)vector + 4);
        if (first == null) {
            return 0u;
        }
        return (uint)((*(byte**)((byte*)vector + 8) - first) >> 3);
    }

    /// <summary>
    /// The 8-byte counterpart of the insert above. The index survives a reallocation done by the four-argument VectorInsert.
    /// </summary>
    internal static boost.bb* VectorInsert(STLLight.ay* vector, boost.bb* where, boost.bb* value) {
        byte* first = *(byte**)((byte*)vector + 4);
        int index = 0;
        if (first != null && (*(byte**)((byte*)vector + 8) - first) >> 3 != 0) {
            index = (int)(((byte*)where - first) >> 3);
        }
        VectorInsert(vector, where, 1u, value);
        return (boost.bb*)(*(byte**)((byte*)vector + 4) + index * 8);
    }

    /// <summary>
    /// Shifts [last, end) down over [first, last) with bfi, then runs Destroy on the leftover tail so
    /// each element is destroyed once. An empty range (first == last) changes nothing.
    /// </summary>
    internal static boost.bb* VectorErase(STLLight.ay* vector, boost.bb* first, boost.bb* last) {
        if (first != last) {
            byte* end = *(byte**)((byte*)vector + 8);
            byte* dest = (byte*)first;
            for (byte* source = (byte*)last; source != end; source += 8) {
                bfi((boost.bb*)dest, (boost.bb*)source);
                dest += 8;
            }
            byte* oldEnd = *(byte**)((byte*)vector + 8);
            for (byte* item = dest; item != oldEnd; item += 8) {
                Destroy((boost.bb*)item);
            }
            *(byte**)((byte*)vector + 8) = dest;
        }
        return first;
    }

    internal static void DestroyRange(STLLight.ay* vector, boost.bb* first, boost.bb* last) {
        for (byte* item = (byte*)first; item != (byte*)last; item += 8) {
            Destroy((boost.bb*)item);
        }
    }

    internal static boost.bb* UninitializedFill(STLLight.ay* vector, boost.bb* where, uint count, boost.bb* value) {
        byte* item = (byte*)where;
        for (uint remaining = count; remaining > 0u; remaining--) {
            Construct((STLLight.bd*)vector, (boost.bb*)item, value);
            item += 8;
        }
        return (boost.bb*)((byte*)where + count * 8u);
    }

    /// <summary>
    /// The count is ignored; the block goes to _EL_free, which pairs with the _EL_malloc used by
    /// AllocateChars.
    /// </summary>
    internal static void Deallocate(STLLight.bd* allocator, boost.bb* where, uint count) {
        _EL_free(where);
    }

    /// <summary>
    /// Forwards to the three-argument DestroyRange, using the vector itself as the allocator.
    /// </summary>
    internal static void DestroyRange(STLLight.string_vector* vector, STLLight.@string* first, STLLight.@string* last) {
        DestroyRange(first, last, (STLLight.string_allocator*)vector);
    }

    internal static void Deallocate(STLLight.string_allocator* allocator, STLLight.@string* where, uint count) {
        _EL_free(where);
    }

    /// <summary>
    /// Constructs copies of [first, last) into raw slots from dest onward and returns the slot past
    /// the last copy.
    /// </summary>
    internal static boost.bb* UninitializedCopy(STLLight.ay* vector, boost.bb* first, boost.bb* last, boost.bb* dest) {
        byte* target = (byte*)dest;
        for (byte* source = (byte*)first; source != (byte*)last; source += 8) {
            Construct((STLLight.bd*)vector, (boost.bb*)target, (boost.bb*)source);
            target += 8;
        }
        return (boost.bb*)target;
    }

    internal static STLLight.@string* UninitializedCopy(STLLight.string_vector* vector, STLLight.@string* first, STLLight.@string* last, STLLight.@string* dest) {
        byte* target = (byte*)dest;
        for (byte* source = (byte*)first; source != (byte*)last; source += 28) {
            Construct((STLLight.string_allocator*)vector, (STLLight.@string*)target, (STLLight.@string*)source);
            target += 28;
        }
        return (STLLight.@string*)target;
    }

    /// <summary>
    /// Assigns value to every 28-byte string in the range. It skips the element that is value
    /// itself, so self-assignment never reaches StringAssign.
    /// </summary>
    internal static void Fill(STLLight.@string* first, STLLight.@string* last, STLLight.@string* value) {
        for (byte* item = (byte*)first; item != (byte*)last; item += 28) {
            if ((STLLight.@string*)item != value) {
                StringAssign((STLLight.@string*)item, value, 0u, uint.MaxValue);
            }
        }
    }

    /// <summary>
    /// Copying from the back lets dest lie to the right of an overlapping source without
    /// overwriting elements not yet read. It returns the first element written.
    /// </summary>
    internal static STLLight.@string* CopyBackward(STLLight.@string* first, STLLight.@string* last, STLLight.@string* dest) {
        byte* source = (byte*)last;
        byte* target = (byte*)dest;
        while (source != (byte*)first) {
            source -= 28;
            target -= 28;
            StringAssign((STLLight.@string*)target, (STLLight.@string*)source);
        }
        return (STLLight.@string*)target;
    }

    /// <summary>
    /// Copies backward in the same way over 8-byte elements, through bfl.
    /// </summary>
    internal static boost.bb* CopyBackward(boost.bb* first, boost.bb* last, boost.bb* dest) {
        byte* source = (byte*)last;
        byte* target = (byte*)dest;
        while (source != (byte*)first) {
            source -= 8;
            target -= 8;
            bfl((boost.bb*)target, (boost.bb*)source);
        }
        return (boost.bb*)target;
    }

    /// <summary>
    /// Tidies each 28-byte string in the range; the storage itself is not freed.
    /// </summary>
    internal static void DestroyRange(STLLight.@string* first, STLLight.@string* last, STLLight.string_allocator* allocator) {
        for (byte* item = (byte*)first; item != (byte*)last; item += 28) {
            if (item != null) {
                StringTidy((STLLight.@string*)item);
            }
        }
    }

    /// <summary>
    /// A null text leaves the string unchanged. Otherwise the length is measured up to the
    /// terminating zero and StringAssign assigns that many bytes.
    /// </summary>
    internal static STLLight.@string* StringAssign(STLLight.@string* str, sbyte* text) {
        if (text == null) {
            return str;
        }
        sbyte* end = text;
        while (*end != 0) {
            end++;
        }
        return StringAssign(str, text, (uint)(end - text));
    }

    /// <summary>
    /// Puts the slot into the empty small-buffer state first (capacity 15, size 0, zero terminator
    /// at offset 4) so that StringAssign copies into a valid string.
    /// </summary>
    internal static void Construct(STLLight.string_allocator* allocator, STLLight.@string* where, STLLight.@string* value) {
        if (where != null) {
            *(int*)((byte*)where + 24) = 15;
            *(int*)((byte*)where + 20) = 0;
            *((sbyte*)where + 4) = 0;
            StringAssign(where, value, 0u, uint.MaxValue);
        }
    }

    /// <summary>
    /// The buffer pointer or the inline bytes start at offset 4, the size is at 20 and the capacity
    /// at 24. A capacity of 16 or more means the buffer came from _EL_malloc.
    /// </summary>
    internal static void StringTidy(STLLight.@string* str) {
        if (16u <= *(uint*)((byte*)str + 24)) {
            _EL_free(*(void**)((byte*)str + 4));
        }
        *(int*)((byte*)str + 24) = 15;
        *(int*)((byte*)str + 20) = 0;
        *((sbyte*)str + 4) = 0;
    }

    /// <summary>
    /// Unlike the std forms, text is not checked for null here. Example: size 4 covers [buffer,
    /// buffer + 4).
    /// </summary>
    internal static bool StringInside(STLLight.@string* str, sbyte* text) {
        byte* buffer = 16u <= *(uint*)((byte*)str + 24) ? *(byte**)((byte*)str + 4) : (byte*)str + 4;
        return (byte*)text >= buffer && buffer + *(int*)((byte*)str + 20) > (byte*)text;
    }

    /// <summary>
    /// Allocates count bytes through _EL_malloc.
    /// </summary>
    internal static sbyte* AllocateChars(STLLight.char_allocator* allocator, uint count) {
        return (sbyte*)_EL_malloc(count);
    }

    /// <summary>
    /// A null text leaves the freshly emptied string as it is.
    /// </summary>
    internal static STLLight.@string* StringConstruct(STLLight.@string* str, sbyte* text) {
        *(int*)((byte*)str + 24) = 15;
        *(int*)((byte*)str + 20) = 0;
        *((sbyte*)str + 4) = 0;
        if (text != null) {
            sbyte* end = text;
            while (*end != 0) {
                end++;
            }
            StringAssign(str, text, (uint)(end - text));
        }
        return str;
    }

    /// <summary>
    /// The wide form has inline capacity 7, and a null text also leaves it empty.
    /// </summary>
    internal static STLLight.wstring* StringConstruct(STLLight.wstring* str, char* text) {
        *(int*)((byte*)str + 24) = 7;
        *(int*)((byte*)str + 20) = 0;
        *(short*)((byte*)str + 4) = 0;
        if (text != null) {
            char* end = text;
            while (*end != '\0') {
                end++;
            }
            StringAssign(str, text, (uint)(end - text));
        }
        return str;
    }

    /// <summary>
    /// Frees the heap buffer when capacity is 8 or more, then restores the empty inline state.
    /// </summary>
    internal static void StringTidy(STLLight.wstring* str) {
        if (8u <= *(uint*)((byte*)str + 24)) {
            _EL_free(*(void**)((byte*)str + 4));
        }
        *(int*)((byte*)str + 24) = 7;
        *(int*)((byte*)str + 20) = 0;
        *(short*)((byte*)str + 4) = 0;
    }

    /// <summary>
    /// An offset past the size goes to _EL_Xran, and count is clamped to the tail. Example: size
    /// 10, offset 2, count 3 moves 5 characters (10 bytes) down and sets size 7. With offset 4 and
    /// count 100, count becomes 6, nothing moves and size becomes 4. The terminator is written
    /// separately because memmove does not copy it.
    /// </summary>
    internal static STLLight.wstring* StringErase(STLLight.wstring* str, uint offset, uint count) {
        uint size = *(uint*)((byte*)str + 20);
        if (size < offset) {
            _EL_Xran();
        }
        uint tail = size - offset;
        if (tail < count) {
            count = tail;
        }
        if (0u < count) {
            char* buffer = 8u <= *(uint*)((byte*)str + 24) ? *(char**)((byte*)str + 4) : (char*)((byte*)str + 4);
            memmove(buffer + offset, buffer + offset + count, (tail - count) << 1);
            uint newSize = size - count;
            *(uint*)((byte*)str + 20) = newSize;
            buffer[newSize] = '\0';
        }
        return str;
    }

    /// <summary>
    /// Doubles the size to get the byte span, as the std wide form does.
    /// </summary>
    internal static bool StringInside(STLLight.wstring* str, char* text) {
        byte* buffer = 8u <= *(uint*)((byte*)str + 24) ? *(byte**)((byte*)str + 4) : (byte*)str + 4;
        return (byte*)text >= buffer && buffer + *(int*)((byte*)str + 20) * 2 > (byte*)text;
    }

    /// <summary>
    /// Doubles count to get bytes, so 10 characters request 20 bytes.
    /// </summary>
    internal static char* AllocateChars(STLLight.wchar_allocator* allocator, uint count) {
        return (char*)_EL_malloc(count << 1);
    }

    /// <summary>
    /// Nulls the three pointer fields at offsets 4, 8 and 12; offset 0 is left as it is.
    /// </summary>
    internal static STLLight.study_vector* VectorConstruct(STLLight.study_vector* vector) {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        return vector;
    }

    /// <summary>
    /// Frees only the pointer array; the studies it points to are not released here.
    /// </summary>
    internal static void VectorTidy(STLLight.study_vector* vector) {
        void* first = *(void**)((byte*)vector + 4);
        if (first != null) {
            _EL_free(first);
        }
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
    }

    /// <summary>
    /// Elements are 4-byte pointers, so the span is shifted right by 2; 12 bytes gives 3.
    /// </summary>
    internal static uint VectorSize(STLLight.study_vector* vector) {
        byte* first = *(byte**)((byte*)vector + 4);
        if (first == null) {
            return 0u;
        }
        return (uint)((*(byte**)((byte*)vector + 8) - first) >> 2);
    }

    /// <summary>
    /// Returns the address of slot position (first + position × 4) without checking it against the
    /// size.
    /// </summary>
    internal static IUserBaseStudy** VectorAt(STLLight.study_vector* vector, uint position) {
        return (IUserBaseStudy**)(*(byte**)((byte*)vector + 4) + position * 4u);
    }
}
