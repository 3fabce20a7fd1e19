/*
 * Registers pattern symbols in an Environment at module start-up. initialize forces Compound.nil,
 * then passes 41 PatternSymbols members to defineVariable with each symbol as its own value. It
 * then runs DefineGroup1 through DefineGroup15 in ascending order and ends with one last binding.
 * Each group defines one symbol to a newly built closure instance, forces that result and passes
 * control to its next Step method; the final Step returns its defineVariable Flowable without
 * forcing it, and initialize forces it. Across all groups, the closure classes are built with
 * indexes 0 to 3 in one unbroken run, and the only state handed along each chain is env and
 * globals.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.errors;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.builder;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.UFO;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.annotations;
using Zenletia.Kablok.Runtime.evaluator.cloning;
using Zenletia.Kablok.Runtime.evaluator.streams.concatenation;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.meta.attributes;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.exceptions;
using symbols = Zenletia.Kablok.Runtime.parser.sexpressions.symbols;
using Zenletia.Kablok.Runtime.evaluator.namespaces;
using Zenletia.Kablok.Runtime.evaluator.exceptions.builder;
using Zenletia.Kablok.Runtime.evaluator.handlers;
using Zenletia.Kablok.Runtime.evaluator.handlers.terms;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
/// <summary>
/// Marks RulesModule for runtime serialization. The class declares no fields of its own, so any
/// serialized state comes from FileBase.
/// </summary>
[System.Serializable]
public class RulesModule : FileBase
{
/// <summary>
/// Runs the whole registration in a fixed order and returns 1 after the last step. No exception is
/// caught here: if any defineVariable or forceAllSolutions call throws, initialize stops part way,
/// and the calls made before it have already run. Order matters because the same symbols are passed
/// to defineVariable many times. Reordering the group calls, or moving the final z123465 binding,
/// changes which closure is the last value given for a symbol.
/// </summary>
public int initialize(Environment env,Globals globals)
{
//some global initialization
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
// This run of calls, ending with m23492, passes each of 41 PatternSymbols members to
// defineVariable with the symbol itself as the value, and forces each one at once. Every symbol a
// group later binds is named here first. Thirteen are never passed again: m23456, z123457 and the
// run from m23482 to m23492. For those, the self value is the only one they receive.
env.defineVariable(PatternSymbols.m23452, PatternSymbols.m23452).forceAllSolutions();
env.defineVariable(PatternSymbols.z123453, PatternSymbols.z123453).forceAllSolutions();
env.defineVariable(PatternSymbols.m23454, PatternSymbols.m23454).forceAllSolutions();
env.defineVariable(PatternSymbols.z123455, PatternSymbols.z123455).forceAllSolutions();
// m23456 and z123457 sit between z123455 and m23458 in this list, but no group binds them. In
// every group, z123455 is followed directly by m23458.
env.defineVariable(PatternSymbols.m23456, PatternSymbols.m23456).forceAllSolutions();
env.defineVariable(PatternSymbols.z123457, PatternSymbols.z123457).forceAllSolutions();
env.defineVariable(PatternSymbols.m23458, PatternSymbols.m23458).forceAllSolutions();
env.defineVariable(PatternSymbols.z123459, PatternSymbols.z123459).forceAllSolutions();
env.defineVariable(PatternSymbols.m23460, PatternSymbols.m23460).forceAllSolutions();
env.defineVariable(PatternSymbols.z123461, PatternSymbols.z123461).forceAllSolutions();
env.defineVariable(PatternSymbols.m23462, PatternSymbols.m23462).forceAllSolutions();
env.defineVariable(PatternSymbols.z123463, PatternSymbols.z123463).forceAllSolutions();
env.defineVariable(PatternSymbols.m23464, PatternSymbols.m23464).forceAllSolutions();
env.defineVariable(PatternSymbols.z123465, PatternSymbols.z123465).forceAllSolutions();
env.defineVariable(PatternSymbols.m23466, PatternSymbols.m23466).forceAllSolutions();
env.defineVariable(PatternSymbols.z123467, PatternSymbols.z123467).forceAllSolutions();
env.defineVariable(PatternSymbols.m23468, PatternSymbols.m23468).forceAllSolutions();
// The four join-function symbols are passed together here. DefineGroup1 to DefineGroup10 each bind
// them again, always in the order Sequence, Choice, Repetition, Segment, to four consecutively
// built closures.
env.defineVariable(PatternSymbols.SequenceJoinFunction, PatternSymbols.SequenceJoinFunction).forceAllSolutions();
env.defineVariable(PatternSymbols.ChoiceJoinFunction, PatternSymbols.ChoiceJoinFunction).forceAllSolutions();
env.defineVariable(PatternSymbols.RepetitionJoinFunction, PatternSymbols.RepetitionJoinFunction).forceAllSolutions();
env.defineVariable(PatternSymbols.SegmentJoinFunction, PatternSymbols.SegmentJoinFunction).forceAllSolutions();
env.defineVariable(PatternSymbols.z123473, PatternSymbols.z123473).forceAllSolutions();
env.defineVariable(PatternSymbols.m23474, PatternSymbols.m23474).forceAllSolutions();
env.defineVariable(PatternSymbols.z123475, PatternSymbols.z123475).forceAllSolutions();
env.defineVariable(PatternSymbols.m23476, PatternSymbols.m23476).forceAllSolutions();
env.defineVariable(PatternSymbols.z123477, PatternSymbols.z123477).forceAllSolutions();
// SeparatorKey is passed again only by DefineGroup1 to DefineGroup4, the groups whose sequence
// tail starts at or before it. DefineGroup4 gives it its final value.
env.defineVariable(PatternSymbols.SeparatorKey, PatternSymbols.SeparatorKey).forceAllSolutions();
env.defineVariable(PatternSymbols.z123479, PatternSymbols.z123479).forceAllSolutions();
env.defineVariable(PatternSymbols.m23480, PatternSymbols.m23480).forceAllSolutions();
// z123481 is the first symbol of the 28-symbol sequence the groups use. Only DefineGroup1 starts
// that early, so it is passed exactly twice: once here and once with z123449(0).
env.defineVariable(PatternSymbols.z123481, PatternSymbols.z123481).forceAllSolutions();
env.defineVariable(PatternSymbols.m23482, PatternSymbols.m23482).forceAllSolutions();
env.defineVariable(PatternSymbols.z123483, PatternSymbols.z123483).forceAllSolutions();
env.defineVariable(PatternSymbols.m23484, PatternSymbols.m23484).forceAllSolutions();
env.defineVariable(PatternSymbols.z123485, PatternSymbols.z123485).forceAllSolutions();
env.defineVariable(PatternSymbols.m23486, PatternSymbols.m23486).forceAllSolutions();
env.defineVariable(PatternSymbols.z123487, PatternSymbols.z123487).forceAllSolutions();
env.defineVariable(PatternSymbols.m23488, PatternSymbols.m23488).forceAllSolutions();
env.defineVariable(PatternSymbols.z123489, PatternSymbols.z123489).forceAllSolutions();
env.defineVariable(PatternSymbols.m23490, PatternSymbols.m23490).forceAllSolutions();
env.defineVariable(PatternSymbols.z123491, PatternSymbols.z123491).forceAllSolutions();
env.defineVariable(PatternSymbols.m23492, PatternSymbols.m23492).forceAllSolutions();
// The groups run from 1 to 15, though they are declared from 15 down to 1; only this list of calls
// sets the execution order. Each call returns the unforced Flowable of its group's last
// defineVariable, and forcing it here completes that group. For example, DefineGroup15 returns the
// m23454 binding to z130401(3), which this pass over the calls forces.
DefineGroup1(env, globals).forceAllSolutions();
DefineGroup2(env, globals).forceAllSolutions();
DefineGroup3(env, globals).forceAllSolutions();
DefineGroup4(env, globals).forceAllSolutions();
DefineGroup5(env, globals).forceAllSolutions();
DefineGroup6(env, globals).forceAllSolutions();
DefineGroup7(env, globals).forceAllSolutions();
DefineGroup8(env, globals).forceAllSolutions();
DefineGroup9(env, globals).forceAllSolutions();
DefineGroup10(env, globals).forceAllSolutions();
DefineGroup11(env, globals).forceAllSolutions();
DefineGroup12(env, globals).forceAllSolutions();
// DefineGroup13, DefineGroup14 and DefineGroup15 must keep this order for the closure indexes to
// stay ascending. z130169 gets indexes 0 and 1 at the end of DefineGroup13 and 2 and 3 at the
// start of DefineGroup14. z130401 gets index 0 at the end of DefineGroup14 and 1 to 3 in
// DefineGroup15.
DefineGroup13(env, globals).forceAllSolutions();
DefineGroup14(env, globals).forceAllSolutions();
DefineGroup15(env, globals).forceAllSolutions();
// Runs after every group, so this z130519 instance, built only with index 0, is the last value
// passed for z123465. Before it, z123465 was passed by its self-binding and by DefineGroup1
// through DefineGroup12: 13 earlier calls, for example m24872(0) in DefineGroup2 and z129597(1) in
// DefineGroup12.
env.defineVariable(PatternSymbols.z123465, new z130519(0,env,globals)).forceAllSolutions();
// Returns 1 whatever happened above; a failure can only show up as an exception, never through
// this value.
return 1;
}
/// <summary>
/// The last group initialize runs. It binds only the three symbols that close every group, m23452,
/// z123453 and m23454, to z130401 with indexes 1, 2 and 3. It forces the m23452 binding itself and
/// leaves the other two to DefineGroup15Step2.
/// </summary>
public Flowable DefineGroup15(Environment env,Globals globals)
{
// For m23452 this is the sixteenth and last defineVariable call made by initialize. After its
// self-binding it is bound once in every group: z124363(1) in DefineGroup1, QueryClosure2(0) in
// DefineGroup2, and so on up to z130283(2) in DefineGroup14.
env.defineVariable(PatternSymbols.m23452, new z130401(1,env,globals)).forceAllSolutions();
// Passes env and globals unchanged to the next step and returns what it returns, so the Flowable
// that reaches initialize is the one from the group's final defineVariable.
return DefineGroup15Step2(env, globals);
}
/// <summary>
/// Forces the z123453 binding and returns the m23454 binding unforced. initialize forces it
/// straight after the call, so any other caller of DefineGroup15 must force the result itself, or
/// that last binding may never be evaluated.
/// </summary>
public Flowable DefineGroup15Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new z130401(2,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new z130401(3,env,globals));
}
/// <summary>
/// Binds the seven-symbol tail from z123455 to m23454 over a six-method chain. It uses z130169 with
/// its remaining indexes 2 and 3, all four z130283 indexes, and z130401 with index 0, whose indexes
/// 1 to 3 follow in DefineGroup15.
/// </summary>
public Flowable DefineGroup14(Environment env,Globals globals)
{
// z123455 and m23458 receive their final values here, as DefineGroup15 starts later in the
// sequence, at m23452.
env.defineVariable(PatternSymbols.z123455, new z130169(2,env,globals)).forceAllSolutions();
return DefineGroup14Step2(env, globals);
}
public Flowable DefineGroup14Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new z130169(3,env,globals)).forceAllSolutions();
return DefineGroup14Step3(env, globals);
}
public Flowable DefineGroup14Step3(Environment env,Globals globals)
{
// z130283 begins here at index 0, and all four of its indexes fall inside this group: z123459,
// m23460, m23452 and z123453, in that order.
env.defineVariable(PatternSymbols.z123459, new z130283(0,env,globals)).forceAllSolutions();
return DefineGroup14Step4(env, globals);
}
public Flowable DefineGroup14Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new z130283(1,env,globals)).forceAllSolutions();
return DefineGroup14Step5(env, globals);
}
public Flowable DefineGroup14Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new z130283(2,env,globals)).forceAllSolutions();
return DefineGroup14Step6(env, globals);
}
/// <summary>
/// Ends the chain. z123453 gets z130283(3), forced here, while the returned m23454 binding to
/// z130401(0) is forced by initialize.
/// </summary>
public Flowable DefineGroup14Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new z130283(3,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new z130401(0,env,globals));
}
/// <summary>
/// Binds the ten-symbol tail starting at z123461 across nine chained methods. It uses all indexes
/// of z129941 and z130055, and the first two indexes of z130169, which DefineGroup14 continues with
/// 2 and 3.
/// </summary>
public Flowable DefineGroup13(Environment env,Globals globals)
{
// z123461, m23462 and z123463 take their final values here, z129941 indexes 0 to 2, because
// DefineGroup14 starts further along the sequence at z123455.
env.defineVariable(PatternSymbols.z123461, new z129941(0,env,globals)).forceAllSolutions();
return DefineGroup13Step2(env, globals);
}
public Flowable DefineGroup13Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new z129941(1,env,globals)).forceAllSolutions();
return DefineGroup13Step3(env, globals);
}
public Flowable DefineGroup13Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new z129941(2,env,globals)).forceAllSolutions();
return DefineGroup13Step4(env, globals);
}
public Flowable DefineGroup13Step4(Environment env,Globals globals)
{
// z123455 gets z129941(3) here, but DefineGroup14, which runs next, passes it again with
// z130169(2).
env.defineVariable(PatternSymbols.z123455, new z129941(3,env,globals)).forceAllSolutions();
return DefineGroup13Step5(env, globals);
}
public Flowable DefineGroup13Step5(Environment env,Globals globals)
{
// z130055 indexes 0 to 3 go to m23458, z123459, m23460 and m23452, keeping the relative order
// those symbols have in every group.
env.defineVariable(PatternSymbols.m23458, new z130055(0,env,globals)).forceAllSolutions();
return DefineGroup13Step6(env, globals);
}
public Flowable DefineGroup13Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new z130055(1,env,globals)).forceAllSolutions();
return DefineGroup13Step7(env, globals);
}
public Flowable DefineGroup13Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new z130055(2,env,globals)).forceAllSolutions();
return DefineGroup13Step8(env, globals);
}
public Flowable DefineGroup13Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new z130055(3,env,globals)).forceAllSolutions();
return DefineGroup13Step9(env, globals);
}
/// <summary>
/// Ends the group: z123453 gets z130169(0), forced here, and the m23454 binding to z130169(1) is
/// returned for initialize to force.
/// </summary>
public Flowable DefineGroup13Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new z130169(0,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new z130169(1,env,globals));
}
/// <summary>
/// Binds the twelve-symbol tail from m23464 over eleven methods, using every index of z129597,
/// m29714 and m29828 in turn. No class's indexes cross into a neighbouring group: DefineGroup11
/// finishes m29472 exactly, and DefineGroup13 starts z129941 at 0.
/// </summary>
public Flowable DefineGroup12(Environment env,Globals globals)
{
// m23464 receives its final value here, z129597(0), because DefineGroup13 to DefineGroup15 all
// start later in the sequence.
env.defineVariable(PatternSymbols.m23464, new z129597(0,env,globals)).forceAllSolutions();
return DefineGroup12Step2(env, globals);
}
public Flowable DefineGroup12Step2(Environment env,Globals globals)
{
// z123465 gets z129597(1), its last value from any group. initialize still passes z123465 once
// more after all groups, with z130519(0).
env.defineVariable(PatternSymbols.z123465, new z129597(1,env,globals)).forceAllSolutions();
return DefineGroup12Step3(env, globals);
}
public Flowable DefineGroup12Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new z129597(2,env,globals)).forceAllSolutions();
return DefineGroup12Step4(env, globals);
}
public Flowable DefineGroup12Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new z129597(3,env,globals)).forceAllSolutions();
return DefineGroup12Step5(env, globals);
}
public Flowable DefineGroup12Step5(Environment env,Globals globals)
{
// m29714 starts at index 0 with z123463 and runs through z123455, m23458 and z123459, so the class
// ends exactly at Step8.
env.defineVariable(PatternSymbols.z123463, new m29714(0,env,globals)).forceAllSolutions();
return DefineGroup12Step6(env, globals);
}
public Flowable DefineGroup12Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new m29714(1,env,globals)).forceAllSolutions();
return DefineGroup12Step7(env, globals);
}
public Flowable DefineGroup12Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new m29714(2,env,globals)).forceAllSolutions();
return DefineGroup12Step8(env, globals);
}
public Flowable DefineGroup12Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new m29714(3,env,globals)).forceAllSolutions();
return DefineGroup12Step9(env, globals);
}
public Flowable DefineGroup12Step9(Environment env,Globals globals)
{
// m29828 indexes 0 to 3 cover m23460 and then the closing three symbols, m23452, z123453 and
// m23454.
env.defineVariable(PatternSymbols.m23460, new m29828(0,env,globals)).forceAllSolutions();
return DefineGroup12Step10(env, globals);
}
public Flowable DefineGroup12Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new m29828(1,env,globals)).forceAllSolutions();
return DefineGroup12Step11(env, globals);
}
/// <summary>
/// Forces the z123453 binding to m29828(2) and returns the unforced m23454 binding to m29828(3) to
/// initialize.
/// </summary>
public Flowable DefineGroup12Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new m29828(2,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new m29828(3,env,globals));
}
/// <summary>
/// Binds the fourteen-symbol tail from m23466 over thirteen methods. It uses m29104 with its
/// remaining indexes 2 and 3, then the full index runs of m29220, m29346 and m29472. Like every
/// group, it forces each binding except the last, which it returns.
/// </summary>
public Flowable DefineGroup11(Environment env,Globals globals)
{
// DefineGroup10 used m29104 indexes 0 and 1, so this group resumes the class at 2. m23466 and
// z123467 take their final values here, because DefineGroup12 starts at m23464.
env.defineVariable(PatternSymbols.m23466, new m29104(2,env,globals)).forceAllSolutions();
return DefineGroup11Step2(env, globals);
}
public Flowable DefineGroup11Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new m29104(3,env,globals)).forceAllSolutions();
return DefineGroup11Step3(env, globals);
}
public Flowable DefineGroup11Step3(Environment env,Globals globals)
{
// m29220 indexes 0 to 3 go to m23464, z123465, z123461 and m23462.
env.defineVariable(PatternSymbols.m23464, new m29220(0,env,globals)).forceAllSolutions();
return DefineGroup11Step4(env, globals);
}
public Flowable DefineGroup11Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new m29220(1,env,globals)).forceAllSolutions();
return DefineGroup11Step5(env, globals);
}
public Flowable DefineGroup11Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new m29220(2,env,globals)).forceAllSolutions();
return DefineGroup11Step6(env, globals);
}
public Flowable DefineGroup11Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new m29220(3,env,globals)).forceAllSolutions();
return DefineGroup11Step7(env, globals);
}
public Flowable DefineGroup11Step7(Environment env,Globals globals)
{
// m29346 starts at index 0 on z123463 and ends on z123459 four steps later.
env.defineVariable(PatternSymbols.z123463, new m29346(0,env,globals)).forceAllSolutions();
return DefineGroup11Step8(env, globals);
}
public Flowable DefineGroup11Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new m29346(1,env,globals)).forceAllSolutions();
return DefineGroup11Step9(env, globals);
}
public Flowable DefineGroup11Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new m29346(2,env,globals)).forceAllSolutions();
return DefineGroup11Step10(env, globals);
}
public Flowable DefineGroup11Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new m29346(3,env,globals)).forceAllSolutions();
return DefineGroup11Step11(env, globals);
}
public Flowable DefineGroup11Step11(Environment env,Globals globals)
{
// m29472 index 0 goes to m23460; its four constructions end the group exactly, leaving no index
// for DefineGroup12 to continue.
env.defineVariable(PatternSymbols.m23460, new m29472(0,env,globals)).forceAllSolutions();
return DefineGroup11Step12(env, globals);
}
public Flowable DefineGroup11Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new m29472(1,env,globals)).forceAllSolutions();
return DefineGroup11Step13(env, globals);
}
public Flowable DefineGroup11Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new m29472(2,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new m29472(3,env,globals));
}
/// <summary>
/// Binds the nineteen-symbol tail from m23468 over eighteen methods. It finishes z128563 with index
/// 3, uses m28648, m28762, m28876 and m28990 in full, and starts m29104 with 0 and 1. It is the
/// last group to bind the four join symbols. It does not bind m23474, which DefineGroup9 binds just
/// before m23468.
/// </summary>
public Flowable DefineGroup10(Environment env,Globals globals)
{
// m23468 receives its final value, z128563(3). DefineGroup9 used z128563 indexes 0 to 2 at its
// end, and DefineGroup11 starts after m23468.
env.defineVariable(PatternSymbols.m23468, new z128563(3,env,globals)).forceAllSolutions();
return DefineGroup10Step2(env, globals);
}
public Flowable DefineGroup10Step2(Environment env,Globals globals)
{
// m28648 indexes 0 to 3 go to SequenceJoinFunction, ChoiceJoinFunction, RepetitionJoinFunction and
// SegmentJoinFunction in that order. Since no later group reaches them, these are the last values
// passed for the four join symbols.
env.defineVariable(PatternSymbols.SequenceJoinFunction, new m28648(0,env,globals)).forceAllSolutions();
return DefineGroup10Step3(env, globals);
}
public Flowable DefineGroup10Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new m28648(1,env,globals)).forceAllSolutions();
return DefineGroup10Step4(env, globals);
}
public Flowable DefineGroup10Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new m28648(2,env,globals)).forceAllSolutions();
return DefineGroup10Step5(env, globals);
}
public Flowable DefineGroup10Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new m28648(3,env,globals)).forceAllSolutions();
return DefineGroup10Step6(env, globals);
}
public Flowable DefineGroup10Step6(Environment env,Globals globals)
{
// m28762 indexes 0 to 3 cover m23466, z123467, m23464 and z123465. DefineGroup11 and DefineGroup12
// pass each of these symbols again.
env.defineVariable(PatternSymbols.m23466, new m28762(0,env,globals)).forceAllSolutions();
return DefineGroup10Step7(env, globals);
}
public Flowable DefineGroup10Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new m28762(1,env,globals)).forceAllSolutions();
return DefineGroup10Step8(env, globals);
}
public Flowable DefineGroup10Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new m28762(2,env,globals)).forceAllSolutions();
return DefineGroup10Step9(env, globals);
}
public Flowable DefineGroup10Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new m28762(3,env,globals)).forceAllSolutions();
return DefineGroup10Step10(env, globals);
}
public Flowable DefineGroup10Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new m28876(0,env,globals)).forceAllSolutions();
return DefineGroup10Step11(env, globals);
}
public Flowable DefineGroup10Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new m28876(1,env,globals)).forceAllSolutions();
return DefineGroup10Step12(env, globals);
}
public Flowable DefineGroup10Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new m28876(2,env,globals)).forceAllSolutions();
return DefineGroup10Step13(env, globals);
}
public Flowable DefineGroup10Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new m28876(3,env,globals)).forceAllSolutions();
return DefineGroup10Step14(env, globals);
}
public Flowable DefineGroup10Step14(Environment env,Globals globals)
{
// m28990 starts on m23458 and ends on m23452 with index 3, so m23452 is the one closing symbol
// bound to this class.
env.defineVariable(PatternSymbols.m23458, new m28990(0,env,globals)).forceAllSolutions();
return DefineGroup10Step15(env, globals);
}
public Flowable DefineGroup10Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new m28990(1,env,globals)).forceAllSolutions();
return DefineGroup10Step16(env, globals);
}
public Flowable DefineGroup10Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new m28990(2,env,globals)).forceAllSolutions();
return DefineGroup10Step17(env, globals);
}
public Flowable DefineGroup10Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new m28990(3,env,globals)).forceAllSolutions();
return DefineGroup10Step18(env, globals);
}
/// <summary>
/// z123453 gets m29104(0), forced here. The returned m23454 binding uses m29104(1), and
/// DefineGroup11 continues that class at index 2.
/// </summary>
public Flowable DefineGroup10Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new m29104(0,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new m29104(1,env,globals));
}
/// <summary>
/// Binds the twenty-one-symbol tail from z123473 over twenty methods. It completes QueryClosure6
/// with indexes 2 and 3, runs ExpansionClosure, QueryClosure12, z128391 and QueryClosure13 in full,
/// and starts z128563 with indexes 0 to 2.
/// </summary>
public Flowable DefineGroup9(Environment env,Globals globals)
{
// z123473 and m23474 get their final values here, QueryClosure6 indexes 2 and 3, because
// DefineGroup10 starts one symbol after them.
env.defineVariable(PatternSymbols.z123473, new QueryClosure6(2,env,globals)).forceAllSolutions();
return DefineGroup9Step2(env, globals);
}
public Flowable DefineGroup9Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new QueryClosure6(3,env,globals)).forceAllSolutions();
return DefineGroup9Step3(env, globals);
}
public Flowable DefineGroup9Step3(Environment env,Globals globals)
{
// ExpansionClosure covers m23468 and the first three join symbols. SegmentJoinFunction, the
// fourth, falls to QueryClosure12(0), so in this group the join symbols do not all share one
// class.
env.defineVariable(PatternSymbols.m23468, new ExpansionClosure(0,env,globals)).forceAllSolutions();
return DefineGroup9Step4(env, globals);
}
public Flowable DefineGroup9Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new ExpansionClosure(1,env,globals)).forceAllSolutions();
return DefineGroup9Step5(env, globals);
}
public Flowable DefineGroup9Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new ExpansionClosure(2,env,globals)).forceAllSolutions();
return DefineGroup9Step6(env, globals);
}
public Flowable DefineGroup9Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new ExpansionClosure(3,env,globals)).forceAllSolutions();
return DefineGroup9Step7(env, globals);
}
public Flowable DefineGroup9Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new QueryClosure12(0,env,globals)).forceAllSolutions();
return DefineGroup9Step8(env, globals);
}
public Flowable DefineGroup9Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new QueryClosure12(1,env,globals)).forceAllSolutions();
return DefineGroup9Step9(env, globals);
}
public Flowable DefineGroup9Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new QueryClosure12(2,env,globals)).forceAllSolutions();
return DefineGroup9Step10(env, globals);
}
public Flowable DefineGroup9Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new QueryClosure12(3,env,globals)).forceAllSolutions();
return DefineGroup9Step11(env, globals);
}
public Flowable DefineGroup9Step11(Environment env,Globals globals)
{
// z128391 indexes 0 to 3 go to z123465, z123461, m23462 and z123463.
env.defineVariable(PatternSymbols.z123465, new z128391(0,env,globals)).forceAllSolutions();
return DefineGroup9Step12(env, globals);
}
public Flowable DefineGroup9Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new z128391(1,env,globals)).forceAllSolutions();
return DefineGroup9Step13(env, globals);
}
public Flowable DefineGroup9Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new z128391(2,env,globals)).forceAllSolutions();
return DefineGroup9Step14(env, globals);
}
public Flowable DefineGroup9Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new z128391(3,env,globals)).forceAllSolutions();
return DefineGroup9Step15(env, globals);
}
public Flowable DefineGroup9Step15(Environment env,Globals globals)
{
// QueryClosure13 starts at z123455 and covers the four symbols before the closing three.
env.defineVariable(PatternSymbols.z123455, new QueryClosure13(0,env,globals)).forceAllSolutions();
return DefineGroup9Step16(env, globals);
}
public Flowable DefineGroup9Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new QueryClosure13(1,env,globals)).forceAllSolutions();
return DefineGroup9Step17(env, globals);
}
public Flowable DefineGroup9Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new QueryClosure13(2,env,globals)).forceAllSolutions();
return DefineGroup9Step18(env, globals);
}
public Flowable DefineGroup9Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new QueryClosure13(3,env,globals)).forceAllSolutions();
return DefineGroup9Step19(env, globals);
}
public Flowable DefineGroup9Step19(Environment env,Globals globals)
{
// z128563 starts at index 0 on m23452 and runs to index 2 on m23454. Index 3 is used at the start
// of DefineGroup10, on m23468.
env.defineVariable(PatternSymbols.m23452, new z128563(0,env,globals)).forceAllSolutions();
return DefineGroup9Step20(env, globals);
}
public Flowable DefineGroup9Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new z128563(1,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new z128563(2,env,globals));
}
/// <summary>
/// Binds the twenty-two-symbol tail from z123475 over twenty-one methods. It uses all indexes of
/// QueryClosure4, m27790, JoinClosure, m27962 and QueryClosure5, then starts QueryClosure6 with 0
/// and 1.
/// </summary>
public Flowable DefineGroup8(Environment env,Globals globals)
{
// z123475 receives its final value, QueryClosure4(0), because DefineGroup9 starts one symbol later
// at z123473.
env.defineVariable(PatternSymbols.z123475, new QueryClosure4(0,env,globals)).forceAllSolutions();
return DefineGroup8Step2(env, globals);
}
public Flowable DefineGroup8Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new QueryClosure4(1,env,globals)).forceAllSolutions();
return DefineGroup8Step3(env, globals);
}
public Flowable DefineGroup8Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new QueryClosure4(2,env,globals)).forceAllSolutions();
return DefineGroup8Step4(env, globals);
}
public Flowable DefineGroup8Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new QueryClosure4(3,env,globals)).forceAllSolutions();
return DefineGroup8Step5(env, globals);
}
public Flowable DefineGroup8Step5(Environment env,Globals globals)
{
// m27790 covers all four join symbols in one class, indexes 0 to 3 in the order Sequence, Choice,
// Repetition, Segment.
env.defineVariable(PatternSymbols.SequenceJoinFunction, new m27790(0,env,globals)).forceAllSolutions();
return DefineGroup8Step6(env, globals);
}
public Flowable DefineGroup8Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new m27790(1,env,globals)).forceAllSolutions();
return DefineGroup8Step7(env, globals);
}
public Flowable DefineGroup8Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new m27790(2,env,globals)).forceAllSolutions();
return DefineGroup8Step8(env, globals);
}
public Flowable DefineGroup8Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new m27790(3,env,globals)).forceAllSolutions();
return DefineGroup8Step9(env, globals);
}
public Flowable DefineGroup8Step9(Environment env,Globals globals)
{
// JoinClosure indexes 0 to 3 go to m23466, z123467, m23464 and z123465.
env.defineVariable(PatternSymbols.m23466, new JoinClosure(0,env,globals)).forceAllSolutions();
return DefineGroup8Step10(env, globals);
}
public Flowable DefineGroup8Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new JoinClosure(1,env,globals)).forceAllSolutions();
return DefineGroup8Step11(env, globals);
}
public Flowable DefineGroup8Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new JoinClosure(2,env,globals)).forceAllSolutions();
return DefineGroup8Step12(env, globals);
}
public Flowable DefineGroup8Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new JoinClosure(3,env,globals)).forceAllSolutions();
return DefineGroup8Step13(env, globals);
}
public Flowable DefineGroup8Step13(Environment env,Globals globals)
{
// m27962 covers z123461, m23462, z123463 and z123455.
env.defineVariable(PatternSymbols.z123461, new m27962(0,env,globals)).forceAllSolutions();
return DefineGroup8Step14(env, globals);
}
public Flowable DefineGroup8Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new m27962(1,env,globals)).forceAllSolutions();
return DefineGroup8Step15(env, globals);
}
public Flowable DefineGroup8Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new m27962(2,env,globals)).forceAllSolutions();
return DefineGroup8Step16(env, globals);
}
public Flowable DefineGroup8Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new m27962(3,env,globals)).forceAllSolutions();
return DefineGroup8Step17(env, globals);
}
public Flowable DefineGroup8Step17(Environment env,Globals globals)
{
// QueryClosure5 covers m23458, z123459, m23460 and m23452, finishing with index 3 on m23452.
env.defineVariable(PatternSymbols.m23458, new QueryClosure5(0,env,globals)).forceAllSolutions();
return DefineGroup8Step18(env, globals);
}
public Flowable DefineGroup8Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new QueryClosure5(1,env,globals)).forceAllSolutions();
return DefineGroup8Step19(env, globals);
}
public Flowable DefineGroup8Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new QueryClosure5(2,env,globals)).forceAllSolutions();
return DefineGroup8Step20(env, globals);
}
public Flowable DefineGroup8Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new QueryClosure5(3,env,globals)).forceAllSolutions();
return DefineGroup8Step21(env, globals);
}
/// <summary>
/// QueryClosure6 starts here with index 0 on z123453 and index 1 on the returned m23454 binding.
/// DefineGroup9 finishes the class with 2 and 3.
/// </summary>
public Flowable DefineGroup8Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new QueryClosure6(0,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new QueryClosure6(1,env,globals));
}
/// <summary>
/// Starts at m23476, the same symbol as DefineGroup6, so both groups cover the same 23 symbols. It
/// resumes ClauseClosure at index 1, after DefineGroup6 used index 0 on m23454, and ends with all
/// four SearchClosure2 indexes.
/// </summary>
public Flowable DefineGroup7(Environment env,Globals globals)
{
// m23476 receives its final value, ClauseClosure(1), because DefineGroup8 starts at z123475. Its
// earlier value from DefineGroup6 was QueryClosure9(2).
env.defineVariable(PatternSymbols.m23476, new ClauseClosure(1,env,globals)).forceAllSolutions();
return DefineGroup7Step2(env, globals);
}
public Flowable DefineGroup7Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123475, new ClauseClosure(2,env,globals)).forceAllSolutions();
return DefineGroup7Step3(env, globals);
}
public Flowable DefineGroup7Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new ClauseClosure(3,env,globals)).forceAllSolutions();
return DefineGroup7Step4(env, globals);
}
public Flowable DefineGroup7Step4(Environment env,Globals globals)
{
// z127275 covers m23474, m23468 and the first two join symbols. RepetitionJoinFunction and
// SegmentJoinFunction therefore go to QueryClosure10 with indexes 0 and 1.
env.defineVariable(PatternSymbols.m23474, new z127275(0,env,globals)).forceAllSolutions();
return DefineGroup7Step5(env, globals);
}
public Flowable DefineGroup7Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new z127275(1,env,globals)).forceAllSolutions();
return DefineGroup7Step6(env, globals);
}
public Flowable DefineGroup7Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new z127275(2,env,globals)).forceAllSolutions();
return DefineGroup7Step7(env, globals);
}
public Flowable DefineGroup7Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new z127275(3,env,globals)).forceAllSolutions();
return DefineGroup7Step8(env, globals);
}
public Flowable DefineGroup7Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new QueryClosure10(0,env,globals)).forceAllSolutions();
return DefineGroup7Step9(env, globals);
}
public Flowable DefineGroup7Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new QueryClosure10(1,env,globals)).forceAllSolutions();
return DefineGroup7Step10(env, globals);
}
public Flowable DefineGroup7Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new QueryClosure10(2,env,globals)).forceAllSolutions();
return DefineGroup7Step11(env, globals);
}
public Flowable DefineGroup7Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new QueryClosure10(3,env,globals)).forceAllSolutions();
return DefineGroup7Step12(env, globals);
}
public Flowable DefineGroup7Step12(Environment env,Globals globals)
{
// QueryClosure11 indexes 0 to 3 go to m23464, z123465, z123461 and m23462.
env.defineVariable(PatternSymbols.m23464, new QueryClosure11(0,env,globals)).forceAllSolutions();
return DefineGroup7Step13(env, globals);
}
public Flowable DefineGroup7Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new QueryClosure11(1,env,globals)).forceAllSolutions();
return DefineGroup7Step14(env, globals);
}
public Flowable DefineGroup7Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new QueryClosure11(2,env,globals)).forceAllSolutions();
return DefineGroup7Step15(env, globals);
}
public Flowable DefineGroup7Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new QueryClosure11(3,env,globals)).forceAllSolutions();
return DefineGroup7Step16(env, globals);
}
public Flowable DefineGroup7Step16(Environment env,Globals globals)
{
// PatternClosure4 covers z123463, z123455, m23458 and z123459.
env.defineVariable(PatternSymbols.z123463, new PatternClosure4(0,env,globals)).forceAllSolutions();
return DefineGroup7Step17(env, globals);
}
public Flowable DefineGroup7Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new PatternClosure4(1,env,globals)).forceAllSolutions();
return DefineGroup7Step18(env, globals);
}
public Flowable DefineGroup7Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new PatternClosure4(2,env,globals)).forceAllSolutions();
return DefineGroup7Step19(env, globals);
}
public Flowable DefineGroup7Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new PatternClosure4(3,env,globals)).forceAllSolutions();
return DefineGroup7Step20(env, globals);
}
public Flowable DefineGroup7Step20(Environment env,Globals globals)
{
// SearchClosure2 takes m23460 and the closing three symbols, so this group ends exactly at a class
// boundary and DefineGroup8 starts a fresh class.
env.defineVariable(PatternSymbols.m23460, new SearchClosure2(0,env,globals)).forceAllSolutions();
return DefineGroup7Step21(env, globals);
}
public Flowable DefineGroup7Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new SearchClosure2(1,env,globals)).forceAllSolutions();
return DefineGroup7Step22(env, globals);
}
public Flowable DefineGroup7Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new SearchClosure2(2,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new SearchClosure2(3,env,globals));
}
/// <summary>
/// Binds the twenty-three-symbol tail from m23476 over twenty-two methods. It completes
/// QueryClosure9 with 2 and 3, uses QueryClosure3, CrossMatchClosure, GoalClosure, m27018 and
/// SearchClosure in full, and ends mid-class with ClauseClosure(0) on m23454.
/// </summary>
public Flowable DefineGroup6(Environment env,Globals globals)
{
// DefineGroup5 used QueryClosure9 indexes 0 and 1 at its end, so m23476 and z123475 take 2 and 3
// here.
env.defineVariable(PatternSymbols.m23476, new QueryClosure9(2,env,globals)).forceAllSolutions();
return DefineGroup6Step2(env, globals);
}
public Flowable DefineGroup6Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123475, new QueryClosure9(3,env,globals)).forceAllSolutions();
return DefineGroup6Step3(env, globals);
}
public Flowable DefineGroup6Step3(Environment env,Globals globals)
{
// QueryClosure3 covers z123473, m23474, m23468 and SequenceJoinFunction, so the Sequence join
// symbol is split from the other three.
env.defineVariable(PatternSymbols.z123473, new QueryClosure3(0,env,globals)).forceAllSolutions();
return DefineGroup6Step4(env, globals);
}
public Flowable DefineGroup6Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new QueryClosure3(1,env,globals)).forceAllSolutions();
return DefineGroup6Step5(env, globals);
}
public Flowable DefineGroup6Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new QueryClosure3(2,env,globals)).forceAllSolutions();
return DefineGroup6Step6(env, globals);
}
public Flowable DefineGroup6Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new QueryClosure3(3,env,globals)).forceAllSolutions();
return DefineGroup6Step7(env, globals);
}
public Flowable DefineGroup6Step7(Environment env,Globals globals)
{
// CrossMatchClosure starts on ChoiceJoinFunction and covers the remaining join symbols and m23466.
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new CrossMatchClosure(0,env,globals)).forceAllSolutions();
return DefineGroup6Step8(env, globals);
}
public Flowable DefineGroup6Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new CrossMatchClosure(1,env,globals)).forceAllSolutions();
return DefineGroup6Step9(env, globals);
}
public Flowable DefineGroup6Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new CrossMatchClosure(2,env,globals)).forceAllSolutions();
return DefineGroup6Step10(env, globals);
}
public Flowable DefineGroup6Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new CrossMatchClosure(3,env,globals)).forceAllSolutions();
return DefineGroup6Step11(env, globals);
}
public Flowable DefineGroup6Step11(Environment env,Globals globals)
{
// GoalClosure indexes 0 to 3 go to z123467, m23464, z123465 and z123461.
env.defineVariable(PatternSymbols.z123467, new GoalClosure(0,env,globals)).forceAllSolutions();
return DefineGroup6Step12(env, globals);
}
public Flowable DefineGroup6Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new GoalClosure(1,env,globals)).forceAllSolutions();
return DefineGroup6Step13(env, globals);
}
public Flowable DefineGroup6Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new GoalClosure(2,env,globals)).forceAllSolutions();
return DefineGroup6Step14(env, globals);
}
public Flowable DefineGroup6Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new GoalClosure(3,env,globals)).forceAllSolutions();
return DefineGroup6Step15(env, globals);
}
public Flowable DefineGroup6Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new m27018(0,env,globals)).forceAllSolutions();
return DefineGroup6Step16(env, globals);
}
public Flowable DefineGroup6Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new m27018(1,env,globals)).forceAllSolutions();
return DefineGroup6Step17(env, globals);
}
public Flowable DefineGroup6Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new m27018(2,env,globals)).forceAllSolutions();
return DefineGroup6Step18(env, globals);
}
public Flowable DefineGroup6Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new m27018(3,env,globals)).forceAllSolutions();
return DefineGroup6Step19(env, globals);
}
public Flowable DefineGroup6Step19(Environment env,Globals globals)
{
// SearchClosure covers z123459, m23460, m23452 and z123453, leaving m23454 for the next class.
env.defineVariable(PatternSymbols.z123459, new SearchClosure(0,env,globals)).forceAllSolutions();
return DefineGroup6Step20(env, globals);
}
public Flowable DefineGroup6Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new SearchClosure(1,env,globals)).forceAllSolutions();
return DefineGroup6Step21(env, globals);
}
public Flowable DefineGroup6Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new SearchClosure(2,env,globals)).forceAllSolutions();
return DefineGroup6Step22(env, globals);
}
/// <summary>
/// Forces z123453 to SearchClosure(3) and returns the m23454 binding to ClauseClosure(0);
/// DefineGroup7 continues ClauseClosure from index 1.
/// </summary>
public Flowable DefineGroup6Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new SearchClosure(3,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new ClauseClosure(0,env,globals));
}
/// <summary>
/// Binds the twenty-four-symbol tail from z123477 over twenty-three methods. It finishes m26160
/// with 2 and 3, uses StreamClosure2, PatternClosure3, StreamClosure3, FlowableClosure and z126589
/// in full, and starts QueryClosure9 with 0 and 1.
/// </summary>
public Flowable DefineGroup5(Environment env,Globals globals)
{
// z123477 receives its final value, m26160(2), because DefineGroup6 and every later group start at
// m23476 or beyond.
env.defineVariable(PatternSymbols.z123477, new m26160(2,env,globals)).forceAllSolutions();
return DefineGroup5Step2(env, globals);
}
public Flowable DefineGroup5Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23476, new m26160(3,env,globals)).forceAllSolutions();
return DefineGroup5Step3(env, globals);
}
public Flowable DefineGroup5Step3(Environment env,Globals globals)
{
// StreamClosure2 covers z123475, z123473, m23474 and m23468.
env.defineVariable(PatternSymbols.z123475, new StreamClosure2(0,env,globals)).forceAllSolutions();
return DefineGroup5Step4(env, globals);
}
public Flowable DefineGroup5Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new StreamClosure2(1,env,globals)).forceAllSolutions();
return DefineGroup5Step5(env, globals);
}
public Flowable DefineGroup5Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new StreamClosure2(2,env,globals)).forceAllSolutions();
return DefineGroup5Step6(env, globals);
}
public Flowable DefineGroup5Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new StreamClosure2(3,env,globals)).forceAllSolutions();
return DefineGroup5Step7(env, globals);
}
public Flowable DefineGroup5Step7(Environment env,Globals globals)
{
// PatternClosure3 covers all four join symbols, indexes 0 to 3 in the usual join order.
env.defineVariable(PatternSymbols.SequenceJoinFunction, new PatternClosure3(0,env,globals)).forceAllSolutions();
return DefineGroup5Step8(env, globals);
}
public Flowable DefineGroup5Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new PatternClosure3(1,env,globals)).forceAllSolutions();
return DefineGroup5Step9(env, globals);
}
public Flowable DefineGroup5Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new PatternClosure3(2,env,globals)).forceAllSolutions();
return DefineGroup5Step10(env, globals);
}
public Flowable DefineGroup5Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new PatternClosure3(3,env,globals)).forceAllSolutions();
return DefineGroup5Step11(env, globals);
}
public Flowable DefineGroup5Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new StreamClosure3(0,env,globals)).forceAllSolutions();
return DefineGroup5Step12(env, globals);
}
public Flowable DefineGroup5Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new StreamClosure3(1,env,globals)).forceAllSolutions();
return DefineGroup5Step13(env, globals);
}
public Flowable DefineGroup5Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new StreamClosure3(2,env,globals)).forceAllSolutions();
return DefineGroup5Step14(env, globals);
}
public Flowable DefineGroup5Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new StreamClosure3(3,env,globals)).forceAllSolutions();
return DefineGroup5Step15(env, globals);
}
public Flowable DefineGroup5Step15(Environment env,Globals globals)
{
// FlowableClosure indexes 0 to 3 go to z123461, m23462, z123463 and z123455.
env.defineVariable(PatternSymbols.z123461, new FlowableClosure(0,env,globals)).forceAllSolutions();
return DefineGroup5Step16(env, globals);
}
public Flowable DefineGroup5Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new FlowableClosure(1,env,globals)).forceAllSolutions();
return DefineGroup5Step17(env, globals);
}
public Flowable DefineGroup5Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new FlowableClosure(2,env,globals)).forceAllSolutions();
return DefineGroup5Step18(env, globals);
}
public Flowable DefineGroup5Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new FlowableClosure(3,env,globals)).forceAllSolutions();
return DefineGroup5Step19(env, globals);
}
public Flowable DefineGroup5Step19(Environment env,Globals globals)
{
// z126589 covers m23458, z123459, m23460 and m23452.
env.defineVariable(PatternSymbols.m23458, new z126589(0,env,globals)).forceAllSolutions();
return DefineGroup5Step20(env, globals);
}
public Flowable DefineGroup5Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new z126589(1,env,globals)).forceAllSolutions();
return DefineGroup5Step21(env, globals);
}
public Flowable DefineGroup5Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new z126589(2,env,globals)).forceAllSolutions();
return DefineGroup5Step22(env, globals);
}
public Flowable DefineGroup5Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new z126589(3,env,globals)).forceAllSolutions();
return DefineGroup5Step23(env, globals);
}
public Flowable DefineGroup5Step23(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new QueryClosure9(0,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new QueryClosure9(1,env,globals));
}
/// <summary>
/// Binds the twenty-five-symbol tail from SeparatorKey over twenty-four methods. It finishes
/// PatternClosure2 with 1 to 3, runs CrossProductClosure, FlowClosure2, ExpressionStreamClosure,
/// StreamClosure and SegmentPatternClosure in full, and starts m26160 with 0 and 1.
/// </summary>
public Flowable DefineGroup4(Environment env,Globals globals)
{
// SeparatorKey receives its final value, PatternClosure2(1). PatternClosure2(0) went to m23454 at
// the end of DefineGroup3.
env.defineVariable(PatternSymbols.SeparatorKey, new PatternClosure2(1,env,globals)).forceAllSolutions();
return DefineGroup4Step2(env, globals);
}
public Flowable DefineGroup4Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123477, new PatternClosure2(2,env,globals)).forceAllSolutions();
return DefineGroup4Step3(env, globals);
}
public Flowable DefineGroup4Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23476, new PatternClosure2(3,env,globals)).forceAllSolutions();
return DefineGroup4Step4(env, globals);
}
public Flowable DefineGroup4Step4(Environment env,Globals globals)
{
// CrossProductClosure covers z123475, z123473, m23474 and m23468.
env.defineVariable(PatternSymbols.z123475, new CrossProductClosure(0,env,globals)).forceAllSolutions();
return DefineGroup4Step5(env, globals);
}
public Flowable DefineGroup4Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new CrossProductClosure(1,env,globals)).forceAllSolutions();
return DefineGroup4Step6(env, globals);
}
public Flowable DefineGroup4Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new CrossProductClosure(2,env,globals)).forceAllSolutions();
return DefineGroup4Step7(env, globals);
}
public Flowable DefineGroup4Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new CrossProductClosure(3,env,globals)).forceAllSolutions();
return DefineGroup4Step8(env, globals);
}
public Flowable DefineGroup4Step8(Environment env,Globals globals)
{
// FlowClosure2 covers all four join symbols in their usual order.
env.defineVariable(PatternSymbols.SequenceJoinFunction, new FlowClosure2(0,env,globals)).forceAllSolutions();
return DefineGroup4Step9(env, globals);
}
public Flowable DefineGroup4Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new FlowClosure2(1,env,globals)).forceAllSolutions();
return DefineGroup4Step10(env, globals);
}
public Flowable DefineGroup4Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new FlowClosure2(2,env,globals)).forceAllSolutions();
return DefineGroup4Step11(env, globals);
}
public Flowable DefineGroup4Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new FlowClosure2(3,env,globals)).forceAllSolutions();
return DefineGroup4Step12(env, globals);
}
public Flowable DefineGroup4Step12(Environment env,Globals globals)
{
// ExpressionStreamClosure indexes 0 to 3 go to m23466, z123467, m23464 and z123465.
env.defineVariable(PatternSymbols.m23466, new ExpressionStreamClosure(0,env,globals)).forceAllSolutions();
return DefineGroup4Step13(env, globals);
}
public Flowable DefineGroup4Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new ExpressionStreamClosure(1,env,globals)).forceAllSolutions();
return DefineGroup4Step14(env, globals);
}
public Flowable DefineGroup4Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new ExpressionStreamClosure(2,env,globals)).forceAllSolutions();
return DefineGroup4Step15(env, globals);
}
public Flowable DefineGroup4Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new ExpressionStreamClosure(3,env,globals)).forceAllSolutions();
return DefineGroup4Step16(env, globals);
}
public Flowable DefineGroup4Step16(Environment env,Globals globals)
{
// StreamClosure covers z123461, m23462, z123463 and z123455.
env.defineVariable(PatternSymbols.z123461, new StreamClosure(0,env,globals)).forceAllSolutions();
return DefineGroup4Step17(env, globals);
}
public Flowable DefineGroup4Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new StreamClosure(1,env,globals)).forceAllSolutions();
return DefineGroup4Step18(env, globals);
}
public Flowable DefineGroup4Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new StreamClosure(2,env,globals)).forceAllSolutions();
return DefineGroup4Step19(env, globals);
}
public Flowable DefineGroup4Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new StreamClosure(3,env,globals)).forceAllSolutions();
return DefineGroup4Step20(env, globals);
}
public Flowable DefineGroup4Step20(Environment env,Globals globals)
{
// SegmentPatternClosure covers m23458, z123459, m23460 and m23452.
env.defineVariable(PatternSymbols.m23458, new SegmentPatternClosure(0,env,globals)).forceAllSolutions();
return DefineGroup4Step21(env, globals);
}
public Flowable DefineGroup4Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new SegmentPatternClosure(1,env,globals)).forceAllSolutions();
return DefineGroup4Step22(env, globals);
}
public Flowable DefineGroup4Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new SegmentPatternClosure(2,env,globals)).forceAllSolutions();
return DefineGroup4Step23(env, globals);
}
public Flowable DefineGroup4Step23(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new SegmentPatternClosure(3,env,globals)).forceAllSolutions();
return DefineGroup4Step24(env, globals);
}
public Flowable DefineGroup4Step24(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new m26160(0,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new m26160(1,env,globals));
}
/// <summary>
/// Binds the twenty-six-symbol tail from z123479 over twenty-five methods. It uses the last
/// QueryClosure2 index, runs BranchingClosure, SequenceClosure, z125301, QueryClosure7,
/// QueryClosure8 and EvaluationClosure in full, and ends with PatternClosure2(0).
/// </summary>
public Flowable DefineGroup3(Environment env,Globals globals)
{
// z123479 gets QueryClosure2(3), the one index of that class left after DefineGroup2 used 0 to 2.
// No later group reaches z123479, so this is its final value.
env.defineVariable(PatternSymbols.z123479, new QueryClosure2(3,env,globals)).forceAllSolutions();
return DefineGroup3Step2(env, globals);
}
public Flowable DefineGroup3Step2(Environment env,Globals globals)
{
// BranchingClosure covers SeparatorKey, z123477, m23476 and z123475.
env.defineVariable(PatternSymbols.SeparatorKey, new BranchingClosure(0,env,globals)).forceAllSolutions();
return DefineGroup3Step3(env, globals);
}
public Flowable DefineGroup3Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123477, new BranchingClosure(1,env,globals)).forceAllSolutions();
return DefineGroup3Step4(env, globals);
}
public Flowable DefineGroup3Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23476, new BranchingClosure(2,env,globals)).forceAllSolutions();
return DefineGroup3Step5(env, globals);
}
public Flowable DefineGroup3Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123475, new BranchingClosure(3,env,globals)).forceAllSolutions();
return DefineGroup3Step6(env, globals);
}
public Flowable DefineGroup3Step6(Environment env,Globals globals)
{
// SequenceClosure covers z123473, m23474, m23468 and SequenceJoinFunction, so the other three join
// symbols start z125301.
env.defineVariable(PatternSymbols.z123473, new SequenceClosure(0,env,globals)).forceAllSolutions();
return DefineGroup3Step7(env, globals);
}
public Flowable DefineGroup3Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new SequenceClosure(1,env,globals)).forceAllSolutions();
return DefineGroup3Step8(env, globals);
}
public Flowable DefineGroup3Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new SequenceClosure(2,env,globals)).forceAllSolutions();
return DefineGroup3Step9(env, globals);
}
public Flowable DefineGroup3Step9(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new SequenceClosure(3,env,globals)).forceAllSolutions();
return DefineGroup3Step10(env, globals);
}
public Flowable DefineGroup3Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new z125301(0,env,globals)).forceAllSolutions();
return DefineGroup3Step11(env, globals);
}
public Flowable DefineGroup3Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new z125301(1,env,globals)).forceAllSolutions();
return DefineGroup3Step12(env, globals);
}
public Flowable DefineGroup3Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new z125301(2,env,globals)).forceAllSolutions();
return DefineGroup3Step13(env, globals);
}
public Flowable DefineGroup3Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new z125301(3,env,globals)).forceAllSolutions();
return DefineGroup3Step14(env, globals);
}
public Flowable DefineGroup3Step14(Environment env,Globals globals)
{
// QueryClosure7 and then QueryClosure8 each take four consecutive symbols, from z123467 through
// m23458.
env.defineVariable(PatternSymbols.z123467, new QueryClosure7(0,env,globals)).forceAllSolutions();
return DefineGroup3Step15(env, globals);
}
public Flowable DefineGroup3Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new QueryClosure7(1,env,globals)).forceAllSolutions();
return DefineGroup3Step16(env, globals);
}
public Flowable DefineGroup3Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new QueryClosure7(2,env,globals)).forceAllSolutions();
return DefineGroup3Step17(env, globals);
}
public Flowable DefineGroup3Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new QueryClosure7(3,env,globals)).forceAllSolutions();
return DefineGroup3Step18(env, globals);
}
public Flowable DefineGroup3Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new QueryClosure8(0,env,globals)).forceAllSolutions();
return DefineGroup3Step19(env, globals);
}
public Flowable DefineGroup3Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new QueryClosure8(1,env,globals)).forceAllSolutions();
return DefineGroup3Step20(env, globals);
}
public Flowable DefineGroup3Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new QueryClosure8(2,env,globals)).forceAllSolutions();
return DefineGroup3Step21(env, globals);
}
public Flowable DefineGroup3Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new QueryClosure8(3,env,globals)).forceAllSolutions();
return DefineGroup3Step22(env, globals);
}
public Flowable DefineGroup3Step22(Environment env,Globals globals)
{
// EvaluationClosure covers z123459, m23460, m23452 and z123453, leaving m23454 for
// PatternClosure2(0).
env.defineVariable(PatternSymbols.z123459, new EvaluationClosure(0,env,globals)).forceAllSolutions();
return DefineGroup3Step23(env, globals);
}
public Flowable DefineGroup3Step23(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new EvaluationClosure(1,env,globals)).forceAllSolutions();
return DefineGroup3Step24(env, globals);
}
public Flowable DefineGroup3Step24(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new EvaluationClosure(2,env,globals)).forceAllSolutions();
return DefineGroup3Step25(env, globals);
}
public Flowable DefineGroup3Step25(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new EvaluationClosure(3,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new PatternClosure2(0,env,globals));
}
/// <summary>
/// Binds the twenty-seven-symbol tail from m23480 over twenty-six methods. It runs QueryClosure,
/// PatternClosure, FlowClosure, SegmentClosure, m24872 and CrossJoinClosure in full, then
/// QueryClosure2 with indexes 0 to 2.
/// </summary>
public Flowable DefineGroup2(Environment env,Globals globals)
{
// m23480 is passed only here and in DefineGroup1 after its self-binding, so QueryClosure(0) is its
// final value.
env.defineVariable(PatternSymbols.m23480, new QueryClosure(0,env,globals)).forceAllSolutions();
return DefineGroup2Step2(env, globals);
}
public Flowable DefineGroup2Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123479, new QueryClosure(1,env,globals)).forceAllSolutions();
return DefineGroup2Step3(env, globals);
}
public Flowable DefineGroup2Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SeparatorKey, new QueryClosure(2,env,globals)).forceAllSolutions();
return DefineGroup2Step4(env, globals);
}
public Flowable DefineGroup2Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123477, new QueryClosure(3,env,globals)).forceAllSolutions();
return DefineGroup2Step5(env, globals);
}
public Flowable DefineGroup2Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23476, new PatternClosure(0,env,globals)).forceAllSolutions();
return DefineGroup2Step6(env, globals);
}
public Flowable DefineGroup2Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123475, new PatternClosure(1,env,globals)).forceAllSolutions();
return DefineGroup2Step7(env, globals);
}
public Flowable DefineGroup2Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new PatternClosure(2,env,globals)).forceAllSolutions();
return DefineGroup2Step8(env, globals);
}
public Flowable DefineGroup2Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23474, new PatternClosure(3,env,globals)).forceAllSolutions();
return DefineGroup2Step9(env, globals);
}
public Flowable DefineGroup2Step9(Environment env,Globals globals)
{
// FlowClosure covers m23468 and the first three join symbols, so SegmentJoinFunction starts
// SegmentClosure.
env.defineVariable(PatternSymbols.m23468, new FlowClosure(0,env,globals)).forceAllSolutions();
return DefineGroup2Step10(env, globals);
}
public Flowable DefineGroup2Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new FlowClosure(1,env,globals)).forceAllSolutions();
return DefineGroup2Step11(env, globals);
}
public Flowable DefineGroup2Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new FlowClosure(2,env,globals)).forceAllSolutions();
return DefineGroup2Step12(env, globals);
}
public Flowable DefineGroup2Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new FlowClosure(3,env,globals)).forceAllSolutions();
return DefineGroup2Step13(env, globals);
}
public Flowable DefineGroup2Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new SegmentClosure(0,env,globals)).forceAllSolutions();
return DefineGroup2Step14(env, globals);
}
public Flowable DefineGroup2Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new SegmentClosure(1,env,globals)).forceAllSolutions();
return DefineGroup2Step15(env, globals);
}
public Flowable DefineGroup2Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new SegmentClosure(2,env,globals)).forceAllSolutions();
return DefineGroup2Step16(env, globals);
}
public Flowable DefineGroup2Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new SegmentClosure(3,env,globals)).forceAllSolutions();
return DefineGroup2Step17(env, globals);
}
public Flowable DefineGroup2Step17(Environment env,Globals globals)
{
// m24872 indexes 0 to 3 go to z123465, z123461, m23462 and z123463.
env.defineVariable(PatternSymbols.z123465, new m24872(0,env,globals)).forceAllSolutions();
return DefineGroup2Step18(env, globals);
}
public Flowable DefineGroup2Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new m24872(1,env,globals)).forceAllSolutions();
return DefineGroup2Step19(env, globals);
}
public Flowable DefineGroup2Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new m24872(2,env,globals)).forceAllSolutions();
return DefineGroup2Step20(env, globals);
}
public Flowable DefineGroup2Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new m24872(3,env,globals)).forceAllSolutions();
return DefineGroup2Step21(env, globals);
}
public Flowable DefineGroup2Step21(Environment env,Globals globals)
{
// CrossJoinClosure covers z123455, m23458, z123459 and m23460.
env.defineVariable(PatternSymbols.z123455, new CrossJoinClosure(0,env,globals)).forceAllSolutions();
return DefineGroup2Step22(env, globals);
}
public Flowable DefineGroup2Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new CrossJoinClosure(1,env,globals)).forceAllSolutions();
return DefineGroup2Step23(env, globals);
}
public Flowable DefineGroup2Step23(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new CrossJoinClosure(2,env,globals)).forceAllSolutions();
return DefineGroup2Step24(env, globals);
}
public Flowable DefineGroup2Step24(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23460, new CrossJoinClosure(3,env,globals)).forceAllSolutions();
return DefineGroup2Step25(env, globals);
}
public Flowable DefineGroup2Step25(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new QueryClosure2(0,env,globals)).forceAllSolutions();
return DefineGroup2Step26(env, globals);
}
public Flowable DefineGroup2Step26(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new QueryClosure2(1,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new QueryClosure2(2,env,globals));
}
/// <summary>
/// Binds the full 28-symbol sequence over twenty-seven chained methods, using z123449, z123613,
/// z123763, z123913, z124063, z124213 and z124363, each with indexes 0 to 3. Every later group
/// binds a tail of this same sequence, starting at one of its symbols and keeping this order.
/// </summary>
public Flowable DefineGroup1(Environment env,Globals globals)
{
// z123481 is in no other group, so z123449(0) is its only value besides the self-binding.
env.defineVariable(PatternSymbols.z123481, new z123449(0,env,globals)).forceAllSolutions();
return DefineGroup1Step2(env, globals);
}
public Flowable DefineGroup1Step2(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23480, new z123449(1,env,globals)).forceAllSolutions();
return DefineGroup1Step3(env, globals);
}
public Flowable DefineGroup1Step3(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123479, new z123449(2,env,globals)).forceAllSolutions();
return DefineGroup1Step4(env, globals);
}
public Flowable DefineGroup1Step4(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SeparatorKey, new z123449(3,env,globals)).forceAllSolutions();
return DefineGroup1Step5(env, globals);
}
public Flowable DefineGroup1Step5(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123477, new z123613(0,env,globals)).forceAllSolutions();
return DefineGroup1Step6(env, globals);
}
public Flowable DefineGroup1Step6(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23476, new z123613(1,env,globals)).forceAllSolutions();
return DefineGroup1Step7(env, globals);
}
public Flowable DefineGroup1Step7(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123475, new z123613(2,env,globals)).forceAllSolutions();
return DefineGroup1Step8(env, globals);
}
public Flowable DefineGroup1Step8(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123473, new z123613(3,env,globals)).forceAllSolutions();
return DefineGroup1Step9(env, globals);
}
public Flowable DefineGroup1Step9(Environment env,Globals globals)
{
// z123763 covers m23474, m23468, SequenceJoinFunction and ChoiceJoinFunction. The other two join
// symbols start z123913.
env.defineVariable(PatternSymbols.m23474, new z123763(0,env,globals)).forceAllSolutions();
return DefineGroup1Step10(env, globals);
}
public Flowable DefineGroup1Step10(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23468, new z123763(1,env,globals)).forceAllSolutions();
return DefineGroup1Step11(env, globals);
}
public Flowable DefineGroup1Step11(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SequenceJoinFunction, new z123763(2,env,globals)).forceAllSolutions();
return DefineGroup1Step12(env, globals);
}
public Flowable DefineGroup1Step12(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.ChoiceJoinFunction, new z123763(3,env,globals)).forceAllSolutions();
return DefineGroup1Step13(env, globals);
}
public Flowable DefineGroup1Step13(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.RepetitionJoinFunction, new z123913(0,env,globals)).forceAllSolutions();
return DefineGroup1Step14(env, globals);
}
public Flowable DefineGroup1Step14(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.SegmentJoinFunction, new z123913(1,env,globals)).forceAllSolutions();
return DefineGroup1Step15(env, globals);
}
public Flowable DefineGroup1Step15(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23466, new z123913(2,env,globals)).forceAllSolutions();
return DefineGroup1Step16(env, globals);
}
public Flowable DefineGroup1Step16(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123467, new z123913(3,env,globals)).forceAllSolutions();
return DefineGroup1Step17(env, globals);
}
public Flowable DefineGroup1Step17(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23464, new z124063(0,env,globals)).forceAllSolutions();
return DefineGroup1Step18(env, globals);
}
public Flowable DefineGroup1Step18(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123465, new z124063(1,env,globals)).forceAllSolutions();
return DefineGroup1Step19(env, globals);
}
public Flowable DefineGroup1Step19(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123461, new z124063(2,env,globals)).forceAllSolutions();
return DefineGroup1Step20(env, globals);
}
public Flowable DefineGroup1Step20(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23462, new z124063(3,env,globals)).forceAllSolutions();
return DefineGroup1Step21(env, globals);
}
public Flowable DefineGroup1Step21(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123463, new z124213(0,env,globals)).forceAllSolutions();
return DefineGroup1Step22(env, globals);
}
public Flowable DefineGroup1Step22(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123455, new z124213(1,env,globals)).forceAllSolutions();
return DefineGroup1Step23(env, globals);
}
public Flowable DefineGroup1Step23(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23458, new z124213(2,env,globals)).forceAllSolutions();
return DefineGroup1Step24(env, globals);
}
public Flowable DefineGroup1Step24(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123459, new z124213(3,env,globals)).forceAllSolutions();
return DefineGroup1Step25(env, globals);
}
public Flowable DefineGroup1Step25(Environment env,Globals globals)
{
// z124363 takes m23460 and the closing three symbols, ending the group exactly on a class boundary
// so that DefineGroup2 starts QueryClosure at index 0.
env.defineVariable(PatternSymbols.m23460, new z124363(0,env,globals)).forceAllSolutions();
return DefineGroup1Step26(env, globals);
}
public Flowable DefineGroup1Step26(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.m23452, new z124363(1,env,globals)).forceAllSolutions();
return DefineGroup1Step27(env, globals);
}
public Flowable DefineGroup1Step27(Environment env,Globals globals)
{
env.defineVariable(PatternSymbols.z123453, new z124363(2,env,globals)).forceAllSolutions();
return env.defineVariable(PatternSymbols.m23454, new z124363(3,env,globals));
}
}
}
