/*
 * Decides whether an s-expression is exactly one of eight keyword-only forms (Byte, Integer, Long,
 * Currency, Single, Double, DoubleValue and Decimal from TyperSymbols) and yields the incoming
 * binding frame on success or the empty stream on failure. smatch starts with an empty frame and
 * calls MatchFormSequence, which tries the Byte form at once and defers the rest through a
 * GenericPromise. When forced, that promise calls back into call with a label, and each label
 * tries one form and defers the next lower label. Every per-form matcher pairs a head check with
 * an end check that rejects forms carrying any arguments.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primitives;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.racket;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.values;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.loneliests;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper{
[Serializable]
public class FormSequenceMatcher: Property {
/// <summary>
/// The alternatives are tried in the order Byte, then labels 6 down to 0 (Integer, Long, Currency,
/// Single, Double, DoubleValue, Decimal); only the Byte attempt runs eagerly, and the rest wait
/// until the interleaved stream is forced.
/// </summary>
public Flowable MatchFormSequence(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchHeadForm(exp, cframe, env, globals).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 6, new object[] { exp,cframe,env,globals }));
}
/// <summary>
/// Each of these entry points forwards to one form matcher, and call selects them by label:
/// StartSequence handles label 0 (Decimal), and ResumeAfterSixth handles label 6 (Integer).
/// </summary>
public Flowable StartSequence(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchFormBody(exp, cframe, env, globals);
}
public Flowable ResumeAfterFirst(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchSecondForm(exp, cframe, env, globals);
}
public Flowable ResumeAfterSecond(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchThirdForm(exp, cframe, env, globals);
}
public Flowable ResumeAfterThird(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchFourthForm(exp, cframe, env, globals);
}
public Flowable ResumeAfterFourth(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchFifthForm(exp, cframe, env, globals);
}
public Flowable ResumeAfterFifth(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchSixthForm(exp, cframe, env, globals);
}
public Flowable ResumeAfterSixth(Sexp exp,Frame cframe,Environment env,Globals globals){
        return this.MatchSeventhForm(exp, cframe, env, globals);
}
/// <summary>
/// A non-null result from the helper is cast to Compound and its cdr, the part after the head, is
/// passed on; a null result means this form does not apply and no frame is produced.
/// </summary>
public Flowable MatchFormBody(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.DecimalKeyword))) return this.ConfirmFormBodyEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
/// <summary>
/// Only an empty argument list is accepted, so (Decimal) matches but (Decimal x) yields nothing; on
/// success the frame itself is returned as the single result, unchanged.
/// </summary>
public Flowable ConfirmFormBodyEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchSecondForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.DoubleValueKeyword))) return this.ConfirmSecondEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmSecondEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchThirdForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.DoubleKeyword))) return this.ConfirmThirdEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmThirdEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchFourthForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.SingleKeyword))) return this.ConfirmFourthEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmFourthEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchFifthForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.CurrencyKeyword))) return this.ConfirmFifthEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmFifthEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchSixthForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.LongKeyword))) return this.ConfirmSixthEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmSixthEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
public Flowable MatchSeventhForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.IntegerKeyword))) return this.ConfirmSeventhEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmSeventhEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
/// <summary>
/// This is the only form matched before any promise is forced; for exp = (Byte) the stream gets
/// cframe at once.
/// </summary>
public Flowable MatchHeadForm(Sexp exp,Frame cframe,Environment env,Globals globals){
        if(null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ByteKeyword))) return this.ConfirmHeadEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable ConfirmHeadEnd(Compound exp,Frame cframe,Environment env,Globals globals){
        if(exp == Compound.nil) return (cframe); else return KStream.theEmptyStream;
}
/// <summary>
/// Labels 1 to 6 chain downward: each tries its form and interleaves a promise for label n-1, while
/// label 0 ends the chain with no further promise. For exp = (Long), label 6 tries Integer and
/// yields nothing, label 5 tries Long and yields cframe, and labels 4 to 0 add nothing. A label
/// outside 0 to 6 returns null rather than a stream.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg){
        switch (label) {
        case 0: return this.StartSequence((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
        // The state array is rebuilt for the next promise rather than shared, and it keeps the
        // same four-slot order that MatchFormSequence first packed.
        case 1: return this.ResumeAfterFirst((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 0, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        case 2: return this.ResumeAfterSecond((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 1, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        case 3: return this.ResumeAfterThird((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 2, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        case 4: return this.ResumeAfterFourth((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 3, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        case 5: return this.ResumeAfterFifth((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 4, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        case 6: return this.ResumeAfterSixth((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface) (this), 5, new object[] { (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3] }));
        } return null;
}
/// <summary>
/// Building the matcher also registers it, so it can be found only through the environment passed
/// in here, under the same symbol it stores as its type.
/// </summary>
public FormSequenceMatcher(Environment e,Globals g){
        this.env = e;
        this.globals = g;
        this.type = TyperSymbols.CorrectorVbNumericType;
        this.env.defineVariable(TyperSymbols.CorrectorVbNumericType, (Flowable)this);
}
/// <summary>
/// Matching always starts from PairFrame.nil, so a successful match returns an empty binding frame,
/// because none of the eight forms binds a variable; an input matching none of them gives the empty
/// stream.
/// </summary>
public override Flowable smatch(Sexp exp,Environment env,Globals globals){
        Flowable result = KStream.theEmptyStream;
        Frame bindings = PairFrame.nil;
        result = this.MatchFormSequence(exp, bindings, env, globals);
        return result;
}
}

}
