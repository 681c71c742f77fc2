/*
 * Works on raw memory blocks through fixed byte offsets, holding every address as a 32-bit int.
 * One group of helpers treats a block as a growable array whose first-element, end-of-data and
 * end-of-storage addresses sit at offsets 12, 16 and 20, with element sizes of 8, 80, 60, 4 or 112
 * bytes. For these arrays it computes size and capacity, reserves storage, fills and releases
 * ranges, and builds iterators that check positions against the owning array's bounds. Another
 * group works on a binary tree reached from a head node stored at offset 24 of its container, with
 * the element count at offset 28: it initializes, clears, searches for a lower bound and rotates
 * nodes. Failed checks call _invalid_parameter_noinfo.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.VisualC;
using boost;
using std;

internal partial class Module1
{
	internal unsafe static void nox(alt* a)
	{
		// Frees every node under the root first, then points the root, leftmost and rightmost
		// links back at the head node and zeroes the count, matching the empty state that nua sets
		// up.
		nrn(a, *nrr(a));
		*(int*)nrr(a) = *(int*)((nint)a + 24L);
		*(int*)((nint)a + 28L) = 0;
		*(int*)nrp(a) = *(int*)((nint)a + 24L);
		*(int*)nrq(a) = *(int*)((nint)a + 24L);
	}

	internal unsafe static CustomField.FieldType* npa(amh* a, uint _Pos)
	{
		// The bound is the data size from nrz, not the capacity, so a slot that is reserved but
		// unfilled is rejected.
		if (_Pos >= nrz(a))
		{
			_invalid_parameter_noinfo();
		}
		// Each element is 4 bytes, so _Pos 3 with the first element at address 1000 yields address
		// 1012.
		CustomField.FieldType* result = (CustomField.FieldType*)(*(int*)((nint)a + 12L) + unchecked((int)(_Pos * 4)));
		return result;
	}

	internal unsafe static ami* npd(ami* a, int* _Val1, int* _Val2)
	{
		*(int*)a = *_Val1;
		*(int*)((nint)a + 4L) = *_Val2;
		return a;
	}

	internal unsafe static void npi(amm* a)
	{
		// These single-call helpers pass the same pointer on under another type; a pointer cast in
		// C# keeps the address, so only the static type changes.
		nqa((ane*)a);
	}

	internal unsafe static void npj(amq* a)
	{
		nqm((ang*)a);
	}

	internal unsafe static void npk(amu* a)
	{
		nqy((anh*)a);
	}

	internal unsafe static void npl(amv* a)
	{
		// npl, npn, npo and npp form a chain that ends in nru on the same address.
		npn((ana*)a);
	}

	internal unsafe static void npm(amz* a)
	{
		nsf((anr*)a);
	}

	internal unsafe static void npn(ana* a)
	{
		npo((anb*)a);
	}

	internal unsafe static void npo(anb* a)
	{
		npp((anc*)a);
	}

	internal unsafe static void npp(anc* a)
	{
		nru((anp*)a);
	}

	internal unsafe static uint npr(gi* a)
	{
		int result;
		// A null first-element address means no storage was ever reserved, so capacity is zero
		// rather than a difference of two unset fields.
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Capacity in 8-byte slots: first at 1000 and end of storage at 1040 give 40 / 8 = 5.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 8;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static amb* nps(gi* a, amb* b)
	{
		// Builds a checked iterator at the end-of-data address (offset 16), that is, one past the
		// last element.
		nsh(b, (AttachmentPtr*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		amb* result = b;
		return result;
	}

	/// <summary>
	/// Clears all three addresses before it validates anything, so the block is left empty even
	/// when the request is zero or too large.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool npv(gi* a, uint _Capacity)
	{
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
		bool result;
		// A zero request reserves nothing and reports false; the caller can tell from this that no
		// storage exists.
		if (_Capacity == 0)
		{
			result = false;
		}
		else
		{
			// ntb returns the largest count the allocator at offset 8 accepts; a larger request
			// goes to ntd and no storage is set. The method still reports true if ntd returns.
			if (ntb(a) < _Capacity)
			{
				ntd();
			}
			else
			{
				*(int*)((nint)a + 12L) = (int)ntg((amj*)((nint)a + 8L), _Capacity);
				*(int*)((nint)a + 16L) = *(int*)((nint)a + 12L);
				*(int*)((nint)a + 20L) = *(int*)((nint)a + 12L) + unchecked((int)_Capacity * 8);
			}
			// On success first and end-of-data are equal (empty) and end of storage is first +
			// capacity × 8; for a capacity of 4 that is first + 32.
			result = true;
		}
		return result;
	}

	internal unsafe static void npw(gi* a, AttachmentPtr* _First, AttachmentPtr* _Last)
	{
		// The allocator object sits at offset 8 of the block and is passed to nxx along with the
		// range.
		nxx(_First, _Last, (amj*)((nint)a + 8L));
	}

	internal unsafe static void npx(gi* a)
	{
		// Only a block that holds storage has anything to process; otherwise the method just
		// zeroes the three addresses again.
		if (*(int*)((nint)a + 12L) != 0)
		{
			// Processes the filled range [first, end-of-data) through npw before the storage is
			// handed back, so elements are handled while their memory is still valid.
			npw(a, (AttachmentPtr*)(*(int*)((nint)a + 12L)), (AttachmentPtr*)(*(int*)((nint)a + 16L)));
			// Passes the full capacity in elements, but ntf ignores that count and only deletes
			// the pointer.
			ntf((amj*)((nint)a + 8L), (AttachmentPtr*)(*(int*)((nint)a + 12L)), (uint)((*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 8));
		}
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
	}

	internal unsafe static AttachmentPtr* npy(gi* a, AttachmentPtr* _Ptr, uint _Count, AttachmentPtr* _Val)
	{
		nxy(_Ptr, _Count, _Val, (amj*)((nint)a + 8L));
		// Returns the address just past the filled run: 3 elements written at _Ptr end at _Ptr +
		// 24.
		AttachmentPtr* result = (AttachmentPtr*)((nint)_Ptr + unchecked((int)(_Count * 8)));
		return result;
	}

	internal unsafe static amj* nqb(amj* a)
	{
		amj* result = a;
		return result;
	}

	[SpecialName]
	internal unsafe static amj* nqb(amj* a, amj* b)
	{
		amj* result = a;
		return result;
	}

	internal unsafe static uint nqc(aly* a)
	{
		int result;
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Same capacity rule as npr but with 80-byte elements: a 400-byte span holds 5.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 80;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static anf* nqd(aly* a, anf* b)
	{
		// Both overloads of nqd start an iterator at the first element (offset 12); nqe below
		// starts one at end-of-data (offset 16).
		nvj(b, (LogEntry*)(*(int*)((nint)a + 12L)), (_Container_base_aux*)a);
		anf* result = b;
		return result;
	}

	internal unsafe static als* nqd(aly* a, als* b)
	{
		nvg(b, (LogEntry*)(*(int*)((nint)a + 12L)), (_Container_base_aux*)a);
		als* result = b;
		return result;
	}

	internal unsafe static anf* nqe(aly* a, anf* b)
	{
		nvj(b, (LogEntry*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		anf* result = b;
		return result;
	}

	internal unsafe static als* nqe(aly* a, als* b)
	{
		nvg(b, (LogEntry*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		als* result = b;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nqh(aly* a, uint _Capacity)
	{
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
		bool result;
		if (_Capacity == 0)
		{
			result = false;
		}
		else
		{
			// Same reserve sequence as npv with 80-byte elements; the allocator at offset 8 is
			// used both for the limit check (nti) and for the allocation (ntm).
			if (nti(a) < _Capacity)
			{
				ntk();
			}
			else
			{
				*(int*)((nint)a + 12L) = (int)ntm((amn*)((nint)a + 8L), _Capacity);
				*(int*)((nint)a + 16L) = *(int*)((nint)a + 12L);
				*(int*)((nint)a + 20L) = *(int*)((nint)a + 12L) + unchecked((int)_Capacity * 80);
			}
			result = true;
		}
		return result;
	}

	internal unsafe static void nqi(aly* a, LogEntry* _First, LogEntry* _Last)
	{
		nxz(_First, _Last, (amn*)((nint)a + 8L));
	}

	internal unsafe static void nqj(aly* a)
	{
		if (*(int*)((nint)a + 12L) != 0)
		{
			// Processes the filled LogEntry range through nqi, then releases the storage through
			// nqo with the capacity in 80-byte units.
			nqi(a, (LogEntry*)(*(int*)((nint)a + 12L)), (LogEntry*)(*(int*)((nint)a + 16L)));
			nqo((amn*)((nint)a + 8L), (LogEntry*)(*(int*)((nint)a + 12L)), (uint)((*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 80));
		}
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
	}

	internal unsafe static LogEntry* nqk(aly* a, LogEntry* _Ptr, uint _Count, LogEntry* _Val)
	{
		nya(_Ptr, _Count, _Val, (amn*)((nint)a + 8L));
		// Past-the-end of a fill of _Count 80-byte entries: 2 entries move the result 160 bytes
		// past _Ptr.
		LogEntry* result = (LogEntry*)((nint)_Ptr + unchecked((int)(_Count * 80)));
		return result;
	}

	internal unsafe static amn* nqn(amn* a)
	{
		amn* result = a;
		return result;
	}

	[SpecialName]
	internal unsafe static amn* nqn(amn* a, amn* b)
	{
		amn* result = a;
		return result;
	}

	internal unsafe static void nqo(amn* a, LogEntry* _Ptr, uint __unnamed001)
	{
		// The element count is ignored; the whole block is released by a single delete on its
		// start address.
		delete(_Ptr);
	}

	internal unsafe static uint nqp(amc* a)
	{
		int result;
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Capacity counted in 60-byte elements; a 180-byte span gives 3.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 60;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static amd* nqq(amc* a, amd* b)
	{
		// Iterator at end-of-data (offset 16), checked against this block through nsq.
		nsq(b, (CustomField*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		amd* result = b;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nqt(amc* a, uint _Capacity)
	{
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
		bool result;
		if (_Capacity == 0)
		{
			result = false;
		}
		else
		{
			// Same reserve sequence with 60-byte elements: the limit comes from ntn and the
			// allocation from nts.
			if (ntn(a) < _Capacity)
			{
				ntp();
			}
			else
			{
				*(int*)((nint)a + 12L) = (int)nts((amr*)((nint)a + 8L), _Capacity);
				*(int*)((nint)a + 16L) = *(int*)((nint)a + 12L);
				*(int*)((nint)a + 20L) = *(int*)((nint)a + 12L) + unchecked((int)_Capacity * 60);
			}
			result = true;
		}
		return result;
	}

	internal unsafe static void nqu(amc* a, CustomField* _First, CustomField* _Last)
	{
		nyb(_First, _Last, (amr*)((nint)a + 8L));
	}

	internal unsafe static void nqv(amc* a)
	{
		if (*(int*)((nint)a + 12L) != 0)
		{
			nqu(a, (CustomField*)(*(int*)((nint)a + 12L)), (CustomField*)(*(int*)((nint)a + 16L)));
			// Releases the storage after nqu has processed the filled range; the capacity passed
			// to ntr is ignored there.
			ntr((amr*)((nint)a + 8L), (CustomField*)(*(int*)((nint)a + 12L)), (uint)((*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 60));
		}
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
	}

	internal unsafe static CustomField* nqw(amc* a, CustomField* _Ptr, uint _Count, CustomField* _Val)
	{
		nyc(_Ptr, _Count, _Val, (amr*)((nint)a + 8L));
		// 60-byte stride: _Count 2 returns _Ptr + 120.
		CustomField* result = (CustomField*)((nint)_Ptr + unchecked((int)(_Count * 60)));
		return result;
	}

	internal unsafe static amr* nqz(amr* a)
	{
		amr* result = a;
		return result;
	}

	[SpecialName]
	internal unsafe static amr* nqz(amr* a, amr* b)
	{
		amr* result = a;
		return result;
	}

	internal unsafe static uint nra(gl* a)
	{
		int result;
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Capacity in 4-byte elements; a null first address again yields zero.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 4;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static ame* mld(gl* a, ame* b)
	{
		// Iterator at end-of-data (offset 16), checked by mlq through nsz.
		nsz(b, (Project.NeedsAcknowledgeFromFlag*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		ame* result = b;
		return result;
	}

	internal unsafe static Project.NeedsAcknowledgeFromFlag* nre(gl* a, Project.NeedsAcknowledgeFromFlag* _Ptr, uint _Count, Project.NeedsAcknowledgeFromFlag* _Val)
	{
		nyd(_Ptr, _Count, _Val, (adp*)((nint)a + 8L));
		// 4-byte stride: filling 5 elements returns _Ptr + 20.
		Project.NeedsAcknowledgeFromFlag* result = (Project.NeedsAcknowledgeFromFlag*)((nint)_Ptr + unchecked((int)(_Count * 4)));
		return result;
	}

	internal unsafe static adp* mlj(adp* a)
	{
		adp* result = a;
		return result;
	}

	internal unsafe static sbyte* nrf(anb._Node* _Pnode)
	{
		// The byte at offset 21 of a node marks the head node: every descent loop here stops when
		// it is nonzero, and nua sets it to 1 on the head.
		return (sbyte*)((nint)_Pnode + 21L);
	}

	internal unsafe static int* nrg(anb._Node* _Pnode)
	{
		// The key is the first int of the pair at node offset 12, so this yields the int at node +
		// 12.
		int* result = nrt(ntw(_Pnode));
		return result;
	}

	internal unsafe static anb._Node** nrh(anb._Node* _Pnode)
	{
		// Link layout used throughout: offset 0 is the left child (nrh), offset 4 the parent
		// (ntv), offset 8 the right child (nri).
		return (anb._Node**)_Pnode;
	}

	internal unsafe static anb._Node** nri(anb._Node* _Pnode)
	{
		return (anb._Node**)((nint)_Pnode + 8L);
	}

	internal unsafe static alt.iterator* nrk(alt* a, alt.iterator* b)
	{
		// The head's left link holds the leftmost node, so this iterator is positioned at the
		// smallest key; on an empty tree that link points back to the head itself.
		nsl(b, (anb._Node*)(*nrp(a)), a);
		alt.iterator* result = b;
		return result;
	}

	internal unsafe static alt.iterator* nrl(alt* a, alt.iterator* b)
	{
		// The head node is the one-past-the-end position, which is what nuv refuses to
		// dereference.
		nsl(b, (anb._Node*)(*(int*)((nint)a + 24L)), a);
		alt.iterator* result = b;
		return result;
	}

	internal unsafe static alt.iterator* nrm(alt* a, alt.iterator* b, int* _Keyval)
	{
		// Positions the iterator on the first node whose key is not less than _Keyval, or on the
		// head if there is none.
		nsl(b, (anb._Node*)(nub(a, _Keyval)), a);
		alt.iterator* result = b;
		return result;
	}

	internal unsafe static void nrn(alt* a, anb._Node* _Rootnode)
	{
		anb._Node* ptr = _Rootnode;
		// Recurses only down the right side and loops down the left, so recursion depth follows
		// right-child chains rather than the whole tree height.
		while (*nrf(ptr) == 0)
		{
			nrn(a, *nri(ptr));
			ptr = *nrh(ptr);
			// Saves the left child before the current node is passed to nuh and then deleted by
			// nug, because its link fields cannot be read after the delete.
			nuh((ant*)((nint)a + 12L), _Rootnode);
			nug((ant*)((nint)a + 12L), _Rootnode, 1u);
			_Rootnode = ptr;
		}
	}

	internal unsafe static anb._Node** nrp(alt* a)
	{
		// nrp, nrq and nrr read the head's left, right and parent links, which serve as the
		// leftmost node, the rightmost node and the root.
		return nrh((anb._Node*)(*(int*)((nint)a + 24L)));
	}

	internal unsafe static anb._Node** nrq(alt* a)
	{
		return nri((anb._Node*)(*(int*)((nint)a + 24L)));
	}

	internal unsafe static anb._Node** nrr(alt* a)
	{
		return ntv((anb._Node*)(*(int*)((nint)a + 24L)));
	}

	internal unsafe static int* nrt(amg* _Val)
	{
		return (int*)_Val;
	}

	internal unsafe static ani* nrv(ani* a)
	{
		ani* result = a;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nrw(alw* a, int* _Left, int* _Right)
	{
		int result;
		// Plain int less-than; the tree orders nodes by their int keys with it.
		if (*_Left < *_Right)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		bool result2 = (byte)result != 0;
		return result2;
	}

	internal unsafe static uint nrx(amh* a)
	{
		int result;
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Capacity in 4-byte field types, computed like npr.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 4;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static anq* nry(amh* a, anq* b)
	{
		nvl(b, (CustomField.FieldType*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		anq* result = b;
		return result;
	}

	internal unsafe static uint nrz(amh* a)
	{
		// Size, not capacity: (end-of-data − first) / 4. Unlike the capacity helpers it has no
		// null check, because two null addresses already give 0.
		uint result = (uint)((*(int*)((nint)a + 16L) - *(int*)((nint)a + 12L)) / 4);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nsb(amh* a, uint _Capacity)
	{
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
		bool result;
		if (_Capacity == 0)
		{
			result = false;
		}
		else
		{
			// Same reserve sequence with 4-byte elements, using nuk for the limit and nuq for the
			// allocation.
			if (nuk(a) < _Capacity)
			{
				nun();
			}
			else
			{
				*(int*)((nint)a + 12L) = (int)nuq((amw*)((nint)a + 8L), _Capacity);
				*(int*)((nint)a + 16L) = *(int*)((nint)a + 12L);
				*(int*)((nint)a + 20L) = *(int*)((nint)a + 12L) + unchecked((int)_Capacity * 4);
			}
			result = true;
		}
		return result;
	}

	internal unsafe static void nsc(amh* a)
	{
		if (*(int*)((nint)a + 12L) != 0)
		{
			// Processes the filled range through nul before nup deletes the storage, then clears
			// the three addresses.
			nul(a, (CustomField.FieldType*)(*(int*)((nint)a + 12L)), (CustomField.FieldType*)(*(int*)((nint)a + 16L)));
			nup((amw*)((nint)a + 8L), (CustomField.FieldType*)(*(int*)((nint)a + 12L)), (uint)((*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 4));
		}
		*(int*)((nint)a + 12L) = 0;
		*(int*)((nint)a + 16L) = 0;
		*(int*)((nint)a + 20L) = 0;
	}

	internal unsafe static CustomField.FieldType* nsd(amh* a, CustomField.FieldType* _Ptr, uint _Count, CustomField.FieldType* _Val)
	{
		nye(_Ptr, _Count, _Val, (amw*)((nint)a + 8L));
		// 4-byte stride: _Count 3 gives _Ptr + 12.
		CustomField.FieldType* result = (CustomField.FieldType*)((nint)_Ptr + unchecked((int)(_Count * 4)));
		return result;
	}

	internal unsafe static amw* nsg(amw* a)
	{
		amw* result = a;
		return result;
	}

	[SpecialName]
	internal unsafe static amw* nsg(amw* a, amw* b)
	{
		amw* result = a;
		return result;
	}

	internal unsafe static amb* nsh(amb* a, AttachmentPtr* _Ptr, _Container_base_aux* _Pvector)
	{
		// Builds the iterator in place through nur, which rejects a null container or an address
		// outside its data range.
		nur((alp*)(nint)a, _Ptr, _Pvector);
		return a;
	}

	internal unsafe static amb* nsi(amb* a, int _Off)
	{
		// Moves by _Off elements through nus, which checks that the result stays within the data
		// range.
		nus((alp*)(nint)a, _Off);
		amb* result = a;
		return result;
	}

	internal unsafe static amg* nsj(amg* a, int* _Val1, int* _Val2)
	{
		*(int*)a = *_Val1;
		*(int*)((nint)a + 4L) = *_Val2;
		return a;
	}

	internal unsafe static alt.iterator* nsl(alt.iterator* a, anb._Node* _Pnode, alt* _Plist)
	{
		// The mutable iterator shares its layout with const_iterator and is built by the same
		// routine.
		nuu((alt.const_iterator*)(nint)a, _Pnode, _Plist);
		return a;
	}

	internal unsafe static amg* nsm(alt.iterator* a)
	{
		amg* result = nuv((alt.const_iterator*)(nint)a);
		return result;
	}

	internal unsafe static alt.iterator* nsn(alt.iterator* a)
	{
		nux((alt.const_iterator*)(nint)a);
		alt.iterator* result = a;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nso(alt.const_iterator* a, alt.const_iterator* _Right)
	{
		// Both iterators must pass iyk, and iyj must accept them as a pair, before their node
		// addresses are compared.
		if (!iyk((_Iterator_base_aux*)(nint)a) || !iyj((_Iterator_base_aux*)(nint)a, (_Iterator_base_aux*)(nint)_Right))
		{
			_invalid_parameter_noinfo();
		}
		int result;
		// Equal when both hold the same node address at offset 4.
		if (*(int*)((nint)a + 4L) == *(int*)((nint)_Right + 4L))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		bool result2 = (byte)result != 0;
		return result2;
	}

	internal unsafe static anb._Node* nsp(alt.const_iterator* a)
	{
		// Returns the stored node address without any check.
		anb._Node* result = (anb._Node*)(*(int*)((nint)a + 4L));
		return result;
	}

	internal unsafe static amd* nsq(amd* a, CustomField* _Ptr, _Container_base_aux* _Pvector)
	{
		nuy((alr*)(nint)a, _Ptr, _Pvector);
		return a;
	}

	internal unsafe static amd* nsr(amd* a, int _Off)
	{
		nuz((alr*)(nint)a, _Off);
		amd* result = a;
		return result;
	}

	internal unsafe static uint nss(ama* a)
	{
		int result;
		if (*(int*)((nint)a + 12L) == 0)
		{
			result = 0;
		}
		else
		{
			// Capacity counted in 112-byte elements: a 224-byte span gives 2.
			result = (*(int*)((nint)a + 20L) - *(int*)((nint)a + 12L)) / 112;
		}
		uint result2 = (uint)result;
		return result2;
	}

	internal unsafe static ans* nst(ama* a, ans* b)
	{
		nvo(b, (Note*)(*(int*)((nint)a + 12L)), (_Container_base_aux*)a);
		ans* result = b;
		return result;
	}

	internal unsafe static ans* nsu(ama* a, ans* b)
	{
		nvo(b, (Note*)(*(int*)((nint)a + 16L)), (_Container_base_aux*)a);
		ans* result = b;
		return result;
	}

	internal unsafe static uint nsv(ama* a)
	{
		// Size in 112-byte Notes from end-of-data minus first; 336 bytes of data give 3.
		uint result = (uint)((*(int*)((nint)a + 16L) - *(int*)((nint)a + 12L)) / 112);
		return result;
	}

	internal unsafe static Note* nsy(ama* a, Note* _Ptr, uint _Count, Note* _Val)
	{
		nyg(_Ptr, _Count, _Val, (aod*)((nint)a + 8L));
		// 112-byte stride: one Note returns _Ptr + 112.
		Note* result = (Note*)((nint)_Ptr + unchecked((int)(_Count * 112)));
		return result;
	}

	internal unsafe static ame* nsz(ame* a, Project.NeedsAcknowledgeFromFlag* _Ptr, _Container_base_aux* _Pvector)
	{
		mlq((ado*)(nint)a, _Ptr, _Pvector);
		return a;
	}

	internal unsafe static ame* nta(ame* a, int _Off)
	{
		nve((ado*)(nint)a, _Off);
		ame* result = a;
		return result;
	}

	internal unsafe static uint ntb(gi* a)
	{
		// Reports the allocator's limit through nwa; npv compares requests against it.
		uint result = nwa((amj*)((nint)a + 8L));
		return result;
	}

	internal unsafe static void ntf(amj* a, AttachmentPtr* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static AttachmentPtr* ntg(amj* a, uint _Count)
	{
		// Allocation is delegated to nyl with the count and a second argument of 0.
		AttachmentPtr* result = nyl(_Count, 0);
		return result;
	}

	internal unsafe static uint nti(aly* a)
	{
		uint result = nwb((amn*)((nint)a + 8L));
		return result;
	}

	internal unsafe static LogEntry* ntm(amn* a, uint _Count)
	{
		LogEntry* result = nyq(_Count, 0);
		return result;
	}

	internal unsafe static uint ntn(amc* a)
	{
		uint result = nwc((amr*)((nint)a + 8L));
		return result;
	}

	internal unsafe static void ntr(amr* a, CustomField* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static CustomField* nts(amr* a, uint _Count)
	{
		CustomField* result = nyv(_Count, 0);
		return result;
	}

	internal unsafe static sbyte* ntu(anb._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 20L);
	}

	internal unsafe static anb._Node** ntv(anb._Node* _Pnode)
	{
		return (anb._Node**)((nint)_Pnode + 4L);
	}

	internal unsafe static amg* ntw(anb._Node* _Pnode)
	{
		return (amg*)((nint)_Pnode + 12L);
	}

	internal unsafe static uint ntx(alt* a)
	{
		// The element count kept at offset 28 of the tree container; nua and nox reset it to 0.
		uint result = (uint)(*(int*)((nint)a + 28L));
		return result;
	}

	internal unsafe static uint nty(alt* a)
	{
		// Passes the field at offset 20 to nwf.
		uint result = nwf((ani*)((nint)a + 20L));
		return result;
	}

	internal unsafe static void nua(alt* a)
	{
		*(int*)((nint)a + 24L) = (int)nue(a);
		*nrf((anb._Node*)(*(int*)((nint)a + 24L))) = 1;
		*(int*)nrr(a) = *(int*)((nint)a + 24L);
		*(int*)nrp(a) = *(int*)((nint)a + 24L);
		*(int*)nrq(a) = *(int*)((nint)a + 24L);
		*(int*)((nint)a + 28L) = 0;
	}

	internal unsafe static anb._Node* nub(alt* a, int* _Keyval)
	{
		// Lower-bound search: it starts at the root and keeps the last node whose key is not less
		// than _Keyval. For keys 2, 5 and 8 and _Keyval 4, it goes left from 5 (remembering 5),
		// then right from 2 into the head, and returns 5.
		anb._Node* p = (anb._Node*)(*(int*)nrr(a));
		anb._Node* ptr = (anb._Node*)(*(int*)((nint)a + 24L));
		while (*nrf(p) == 0)
		{
			// A node whose key is smaller cannot be the answer, so the search continues in its
			// right subtree without recording it.
			if (nrw((alw*)((nint)a + 8L), nrg(p), _Keyval))
			{
				p = (anb._Node*)(*(int*)nri(p));
				continue;
			}
			ptr = p;
			p = (anb._Node*)(*(int*)nrh(p));
		}
		// If every key is smaller the head stays the result, which marks end.
		anb._Node* result = ptr;
		return result;
	}

	internal unsafe static void nuc(alt* a, anb._Node* _Wherenode)
	{
		// Left rotation: the right child ptr takes _Wherenode's place, and its former left subtree
		// becomes _Wherenode's right subtree.
		anb._Node* ptr = *nri(_Wherenode);
		*nri(_Wherenode) = *nrh(ptr);
		// The parent link of the moved subtree is updated only if it is a real node, so the head's
		// links are not overwritten.
		if (*nrf(*nrh(ptr)) == 0)
		{
			*ntv(*nrh(ptr)) = _Wherenode;
		}
		*ntv(ptr) = *ntv(_Wherenode);
		// Reattaches ptr where _Wherenode hung: as the root held by the head, or in the left or
		// right slot of the parent, whichever held _Wherenode.
		if (_Wherenode == *nrr(a))
		{
			*nrr(a) = ptr;
		}
		else if (_Wherenode == *nrh(*ntv(_Wherenode)))
		{
			*nrh(*ntv(_Wherenode)) = ptr;
		}
		else
		{
			*nri(*ntv(_Wherenode)) = ptr;
		}
		*nrh(ptr) = _Wherenode;
		*ntv(_Wherenode) = ptr;
	}

	internal unsafe static void nud(alt* a, anb._Node* _Wherenode)
	{
		// Right rotation, the mirror of nuc: the left child moves up and its former right subtree
		// becomes _Wherenode's left subtree.
		anb._Node* ptr = *nrh(_Wherenode);
		*nrh(_Wherenode) = *nri(ptr);
		if (*nrf(*nri(ptr)) == 0)
		{
			*ntv(*nri(ptr)) = _Wherenode;
		}
		*ntv(ptr) = *ntv(_Wherenode);
		if (_Wherenode == *nrr(a))
		{
			*nrr(a) = ptr;
		}
		else if (_Wherenode == *nri(*ntv(_Wherenode)))
		{
			*nri(*ntv(_Wherenode)) = ptr;
		}
		else
		{
			*nrh(*ntv(_Wherenode)) = ptr;
		}
		*nri(ptr) = _Wherenode;
		*ntv(_Wherenode) = ptr;
	}

	[SpecialName]
	internal unsafe static ani* nrv(ani* a, ani* b)
	{
		// The second argument is ignored and the first pointer is returned unchanged.
		ani* result = a;
		return result;
	}

	internal unsafe static void nug(ant* a, anb._Node* _Ptr, uint __unnamed001)
	{
		// Frees the node with a single delete; the count argument is ignored.
		delete(_Ptr);
	}

	internal unsafe static void nuh(ant* a, anb._Node* _Ptr)
	{
		nyz(_Ptr);
	}

	internal unsafe static void nui(anu* a, anb._Node** _Ptr)
	{
		nza(_Ptr);
	}

	internal unsafe static anq* nuj(amh* a, anq* b)
	{
		// Iterator at the first element (offset 12); nry gives the matching one at end-of-data.
		nvl(b, (CustomField.FieldType*)(*(int*)((nint)a + 12L)), (_Container_base_aux*)a);
		anq* result = b;
		return result;
	}

	internal unsafe static uint nuk(amh* a)
	{
		uint result = nwh((amw*)((nint)a + 8L));
		return result;
	}

	internal unsafe static void nul(amh* a, CustomField.FieldType* _First, CustomField.FieldType* _Last)
	{
		nzb(_First, _Last, (amw*)((nint)a + 8L));
	}

	internal unsafe static void nup(amw* a, CustomField.FieldType* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static CustomField.FieldType* nuq(amw* a, uint _Count)
	{
		CustomField.FieldType* result = nzg(_Count, 0);
		return result;
	}

	internal unsafe static alp* nur(alp* a, AttachmentPtr* _Ptr, _Container_base_aux* _Pvector)
	{
		nvs((anv*)(nint)a);
		// The address may equal end-of-data, so a one-past-the-end iterator is accepted; anything
		// below first or above end-of-data is rejected.
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12L)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16L))))
		{
			_invalid_parameter_noinfo();
		}
		iyh((_Iterator_base_aux*)(nint)a, _Pvector);
		*(int*)((nint)a + 4L) = (int)(nint)_Ptr;
		return a;
	}

	internal unsafe static alp* nus(alp* a, int _Off)
	{
		if (!iyk((_Iterator_base_aux*)(nint)a))
		{
			_invalid_parameter_noinfo();
		}
		// Moves by _Off × 8 bytes and rejects a result outside [first, end-of-data]; with first
		// 1000, end 1024 and the iterator at 1008, _Off 2 reaches 1024 and is allowed, while _Off
		// 3 is rejected.
		if ((uint)(*(int*)((nint)a + 4L) + _Off * 8) > (uint)(*(int*)((nint)iyi((_Iterator_base_aux*)(nint)a) + 16L)) || (uint)(*(int*)((nint)a + 4L) + _Off * 8) < (uint)(*(int*)((nint)iyi((_Iterator_base_aux*)(nint)a) + 12L)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)a + 4L) += _Off * 8;
		alp* result = a;
		return result;
	}

	internal unsafe static int nut(alp* a, alp* _Right)
	{
		if (!iyk((_Iterator_base_aux*)(nint)a) || !iyj((_Iterator_base_aux*)(nint)a, (_Iterator_base_aux*)(nint)_Right))
		{
			_invalid_parameter_noinfo();
		}
		// The byte difference is shifted right by 3 to get 8-byte elements: 1024 − 1000 gives 3.
		int result = *(int*)((nint)a + 4L) - *(int*)((nint)_Right + 4L) >> 3;
		return result;
	}

	internal unsafe static alt.const_iterator* nuu(alt.const_iterator* a)
	{
		nvt((anw*)(nint)a);
		*(int*)((nint)a + 4L) = 0;
		return a;
	}

	internal unsafe static alt.const_iterator* nuu(alt.const_iterator* a, anb._Node* _Pnode, alt* _Plist)
	{
		nvt((anw*)(nint)a);
		*(int*)((nint)a + 4L) = (int)(nint)_Pnode;
		// The node address is stored before the null check, so it is set even when the list is
		// rejected.
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		iyh((_Iterator_base_aux*)(nint)a, (_Container_base_aux*)(nint)_Plist);
		return a;
	}

	internal unsafe static amg* nuv(alt.const_iterator* a)
	{
		if (!iyk((_Iterator_base_aux*)(nint)a))
		{
			_invalid_parameter_noinfo();
		}
		// Reading through the head node is rejected, because the head holds no element; it is the
		// position that nrl returns.
		if (*(int*)((nint)a + 4L) == *(int*)((nint)iyi((_Iterator_base_aux*)(nint)a) + 24L))
		{
			_invalid_parameter_noinfo();
		}
		amg* result = ntw((anb._Node*)(*(int*)((nint)a + 4L)));
		return result;
	}

	internal unsafe static alt.const_iterator* nuw(alt.const_iterator* a)
	{
		nwk(a);
		alt.const_iterator* result = a;
		return result;
	}

	internal unsafe static alt.const_iterator* nux(alt.const_iterator* a)
	{
		nwj(a);
		alt.const_iterator* result = a;
		return result;
	}

	internal unsafe static alr* nuy(alr* a, CustomField* _Ptr, _Container_base_aux* _Pvector)
	{
		nvu((anx*)(nint)a);
		// Same bounds rule as nur, for the 60-byte element array.
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12L)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16L))))
		{
			_invalid_parameter_noinfo();
		}
		iyh((_Iterator_base_aux*)(nint)a, _Pvector);
		*(int*)((nint)a + 4L) = (int)(nint)_Ptr;
		return a;
	}

	internal unsafe static alr* nuz(alr* a, int _Off)
	{
		if (!iyk((_Iterator_base_aux*)(nint)a))
		{
			_invalid_parameter_noinfo();
		}
		// Moves by _Off × 60 bytes within [first, end-of-data]: from first, _Off 2 moves 120 bytes
		// and is allowed only if at least two elements are stored.
		if ((uint)(*(int*)((nint)a + 4L) + _Off * 60) > (uint)(*(int*)((nint)iyi((_Iterator_base_aux*)(nint)a) + 16L)) || (uint)(*(int*)((nint)a + 4L) + _Off * 60) < (uint)(*(int*)((nint)iyi((_Iterator_base_aux*)(nint)a) + 12L)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)a + 4L) += _Off * 60;
		alr* result = a;
		return result;
	}

	internal unsafe static int nva(alr* a, alr* _Right)
	{
		if (!iyk((_Iterator_base_aux*)(nint)a) || !iyj((_Iterator_base_aux*)(nint)a, (_Iterator_base_aux*)(nint)_Right))
		{
			_invalid_parameter_noinfo();
		}
		// Uses division rather than a shift because 60 is not a power of two; 180 bytes apart
		// gives 3.
		int result = (*(int*)((nint)a + 4L) - *(int*)((nint)_Right + 4L)) / 60;
		return result;
	}

	internal unsafe static void nvc(ama* a, Note* _First, Note* _Last)
	{
		// Passes the Note range and the allocator at offset 8 on to nzh.
		nzh(_First, _Last, (aod*)((nint)a + 8L));
	}
}
