/*
 * Pairs a command name with either a string or an int handler and runs it with a text argument,
 * reporting whether the call went through.
 */
using UnityEngine;
using System;
public class UFList {
	
	public enum TypeArg{intT,strT}
	private string TextAction;

	private Action<string> MethodNst;
	private Action<int> MethodNint;

	private bool ArgumentEnabled;

	public UFList (string Text, Action<string> Method, bool ArgEnabl = false) {
		this.TextAction = Text;
		this.MethodNst = Method;
		this.ArgumentEnabled = ArgEnabl;
	}

	public UFList (string Text, Action<int> Method, bool ArgEnabl = false) {
		this.TextAction = Text;
		this.MethodNint = Method;
		this.ArgumentEnabled = ArgEnabl;
	}

	public bool HasName(string Text) {
		if(TextAction == Text){
			return true;
		}
		return false;
	}

	public bool IsArgumentEnabled() {
		return this.ArgumentEnabled;
	}

	public bool StartMethod(string TextArgument = "") {
		int val = 0;
		// Rejects any nonempty argument unless arguments were enabled at construction.
		if (!ArgumentEnabled && TextArgument != string.Empty) {
			return false;
		}
		if (this.MethodNint != null) {
			// An int handler fails on text that does not parse, including the empty string; "abc"
			// returns false.
			if (int.TryParse(TextArgument, out val)) {
				this.MethodNint(val);
				 return true;
			} else {
				return false;
			}
		} else {
			this.MethodNst(TextArgument);
			return true;
		}
	}
}
