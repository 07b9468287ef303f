/*
 * Maps the language code a device reports to one of the game's own languages, and maps a game
 * language back to a short code string. InitLocaleData fills two shared static dictionaries:
 * contryData, keyed by device language and holding the game language to use, and languageData,
 * which holds one device code for each game language. GetContryData reads the platform locale
 * through the NativeManager singleton, turns the code into a LOCAL_DEVICE_LANGUAGE value and looks
 * it up in contryData, while GetLanguageString and GetLanguageStringForUDW turn a game language
 * into a code string. InitLocaleData has to run before any lookup, because both dictionaries start
 * out empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MAFIA
{
    /// <summary>
    /// Holds only static state and static methods. Every caller reads and writes the same two
    /// dictionaries, so rebuilding them through InitLocaleData changes what every later lookup
    /// returns.
    /// </summary>
    public static class mfLocaleInfo
    {
        /// <summary>
        /// Device language to country entry. Each ContryData is built from its own key plus the
        /// game language chosen for it. The dictionary stays empty until InitLocaleData runs, and
        /// GetContryData reads it with the indexer, so looking up a key that was never added throws
        /// KeyNotFoundException instead of falling back.
        /// </summary>
        public static Dictionary<LOCAL_DEVICE_LANGUAGE, ContryData> contryData = new Dictionary<LOCAL_DEVICE_LANGUAGE, ContryData>();
        /// <summary>
        /// The reverse direction, game language to one device code. GetLanguageString reads it to
        /// produce a code string. Several device keys in contryData can point at one game language,
        /// but only one device code per game language can be kept here.
        /// </summary>
        public static Dictionary<LOCAL_MAFIA_LANGUAGE, LOCAL_DEVICE_LANGUAGE> languageData = new Dictionary<LOCAL_MAFIA_LANGUAGE, LOCAL_DEVICE_LANGUAGE>();

        /// <summary>
        /// Rebuilds both tables from scratch. Each one is cleared before its Add calls, so calling
        /// this method again replaces the contents instead of failing on a duplicate key. It has to
        /// be called before GetContryData or GetLanguageString, or those methods see empty tables.
        /// </summary>
        public static void InitLocaleData()
        {
            // Dictionary.Add throws ArgumentException on a key that is already present, so without
            // this Clear a second call to InitLocaleData would fail at the first Add below.
            contryData.Clear();
            // Most device languages fall back to English. Going down the list, only zh, fr, de,
            // hk, ja, ko, th, tw and vi are given a different game language. Giving another device
            // language a new game language means changing the second argument on its line, and a
            // device language with no line at all makes GetContryData throw when that code is
            // parsed.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ab, new ContryData(LOCAL_DEVICE_LANGUAGE.ab, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.aa, new ContryData(LOCAL_DEVICE_LANGUAGE.aa, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.af, new ContryData(LOCAL_DEVICE_LANGUAGE.af, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ak, new ContryData(LOCAL_DEVICE_LANGUAGE.ak, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sq, new ContryData(LOCAL_DEVICE_LANGUAGE.sq, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.am, new ContryData(LOCAL_DEVICE_LANGUAGE.am, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ar, new ContryData(LOCAL_DEVICE_LANGUAGE.ar, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.an, new ContryData(LOCAL_DEVICE_LANGUAGE.an, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hy, new ContryData(LOCAL_DEVICE_LANGUAGE.hy, LOCAL_MAFIA_LANGUAGE.English));
            // The @ prefix is needed because "as" is a C# keyword. The enum member's name is still
            // "as", so Enum.Parse in GetContryData matches the plain lowercase string. The same
            // holds for @is and @or further down.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.@as, new ContryData(LOCAL_DEVICE_LANGUAGE.@as, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.av, new ContryData(LOCAL_DEVICE_LANGUAGE.av, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ae, new ContryData(LOCAL_DEVICE_LANGUAGE.ae, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ay, new ContryData(LOCAL_DEVICE_LANGUAGE.ay, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.az, new ContryData(LOCAL_DEVICE_LANGUAGE.az, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bm, new ContryData(LOCAL_DEVICE_LANGUAGE.bm, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ba, new ContryData(LOCAL_DEVICE_LANGUAGE.ba, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.eu, new ContryData(LOCAL_DEVICE_LANGUAGE.eu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.be, new ContryData(LOCAL_DEVICE_LANGUAGE.be, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bn, new ContryData(LOCAL_DEVICE_LANGUAGE.bn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bh, new ContryData(LOCAL_DEVICE_LANGUAGE.bh, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bi, new ContryData(LOCAL_DEVICE_LANGUAGE.bi, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bs, new ContryData(LOCAL_DEVICE_LANGUAGE.bs, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.br, new ContryData(LOCAL_DEVICE_LANGUAGE.br, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bg, new ContryData(LOCAL_DEVICE_LANGUAGE.bg, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.my, new ContryData(LOCAL_DEVICE_LANGUAGE.my, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ca, new ContryData(LOCAL_DEVICE_LANGUAGE.ca, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ch, new ContryData(LOCAL_DEVICE_LANGUAGE.ch, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ce, new ContryData(LOCAL_DEVICE_LANGUAGE.ce, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ny, new ContryData(LOCAL_DEVICE_LANGUAGE.ny, LOCAL_MAFIA_LANGUAGE.English));
            // zh goes to StandardChinese, and hk and tw both go to TraditionalChinese. Chinese is
            // therefore split across three device keys while using two game languages.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.zh, new ContryData(LOCAL_DEVICE_LANGUAGE.zh, LOCAL_MAFIA_LANGUAGE.StandardChinese));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.cv, new ContryData(LOCAL_DEVICE_LANGUAGE.cv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kw, new ContryData(LOCAL_DEVICE_LANGUAGE.kw, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.co, new ContryData(LOCAL_DEVICE_LANGUAGE.co, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.cr, new ContryData(LOCAL_DEVICE_LANGUAGE.cr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hr, new ContryData(LOCAL_DEVICE_LANGUAGE.hr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.cs, new ContryData(LOCAL_DEVICE_LANGUAGE.cs, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.da, new ContryData(LOCAL_DEVICE_LANGUAGE.da, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.dv, new ContryData(LOCAL_DEVICE_LANGUAGE.dv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nl, new ContryData(LOCAL_DEVICE_LANGUAGE.nl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.dz, new ContryData(LOCAL_DEVICE_LANGUAGE.dz, LOCAL_MAFIA_LANGUAGE.English));
            // en is also the value GetContryData falls back to when parsing fails, so this entry
            // has to stay in the table for that path to work.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.en, new ContryData(LOCAL_DEVICE_LANGUAGE.en, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.eo, new ContryData(LOCAL_DEVICE_LANGUAGE.eo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.et, new ContryData(LOCAL_DEVICE_LANGUAGE.et, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ee, new ContryData(LOCAL_DEVICE_LANGUAGE.ee, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fo, new ContryData(LOCAL_DEVICE_LANGUAGE.fo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fj, new ContryData(LOCAL_DEVICE_LANGUAGE.fj, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fi, new ContryData(LOCAL_DEVICE_LANGUAGE.fi, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fr, new ContryData(LOCAL_DEVICE_LANGUAGE.fr, LOCAL_MAFIA_LANGUAGE.French));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ff, new ContryData(LOCAL_DEVICE_LANGUAGE.ff, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.gl, new ContryData(LOCAL_DEVICE_LANGUAGE.gl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ka, new ContryData(LOCAL_DEVICE_LANGUAGE.ka, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.de, new ContryData(LOCAL_DEVICE_LANGUAGE.de, LOCAL_MAFIA_LANGUAGE.German));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.el, new ContryData(LOCAL_DEVICE_LANGUAGE.el, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.gn, new ContryData(LOCAL_DEVICE_LANGUAGE.gn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.gu, new ContryData(LOCAL_DEVICE_LANGUAGE.gu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ht, new ContryData(LOCAL_DEVICE_LANGUAGE.ht, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ha, new ContryData(LOCAL_DEVICE_LANGUAGE.ha, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.he, new ContryData(LOCAL_DEVICE_LANGUAGE.he, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hz, new ContryData(LOCAL_DEVICE_LANGUAGE.hz, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hi, new ContryData(LOCAL_DEVICE_LANGUAGE.hi, LOCAL_MAFIA_LANGUAGE.English));
            // hk shares TraditionalChinese with tw. languageData keeps tw as the code for
            // TraditionalChinese, so a device reporting "hk" gets TraditionalChinese, and
            // GetLanguageString on that language returns "tw", not "hk".
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hk, new ContryData(LOCAL_DEVICE_LANGUAGE.hk, LOCAL_MAFIA_LANGUAGE.TraditionalChinese));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ho, new ContryData(LOCAL_DEVICE_LANGUAGE.ho, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.hu, new ContryData(LOCAL_DEVICE_LANGUAGE.hu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ia, new ContryData(LOCAL_DEVICE_LANGUAGE.ia, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.id, new ContryData(LOCAL_DEVICE_LANGUAGE.id, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ie, new ContryData(LOCAL_DEVICE_LANGUAGE.ie, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ga, new ContryData(LOCAL_DEVICE_LANGUAGE.ga, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ig, new ContryData(LOCAL_DEVICE_LANGUAGE.ig, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ik, new ContryData(LOCAL_DEVICE_LANGUAGE.ik, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.io, new ContryData(LOCAL_DEVICE_LANGUAGE.io, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.@is, new ContryData(LOCAL_DEVICE_LANGUAGE.@is, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.it, new ContryData(LOCAL_DEVICE_LANGUAGE.it, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.iu, new ContryData(LOCAL_DEVICE_LANGUAGE.iu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ja, new ContryData(LOCAL_DEVICE_LANGUAGE.ja, LOCAL_MAFIA_LANGUAGE.Japanese));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.jv, new ContryData(LOCAL_DEVICE_LANGUAGE.jv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kl, new ContryData(LOCAL_DEVICE_LANGUAGE.kl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kn, new ContryData(LOCAL_DEVICE_LANGUAGE.kn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ks, new ContryData(LOCAL_DEVICE_LANGUAGE.ks, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kk, new ContryData(LOCAL_DEVICE_LANGUAGE.kk, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.km, new ContryData(LOCAL_DEVICE_LANGUAGE.km, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ki, new ContryData(LOCAL_DEVICE_LANGUAGE.ki, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.rw, new ContryData(LOCAL_DEVICE_LANGUAGE.rw, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ky, new ContryData(LOCAL_DEVICE_LANGUAGE.ky, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kv, new ContryData(LOCAL_DEVICE_LANGUAGE.kv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kg, new ContryData(LOCAL_DEVICE_LANGUAGE.kg, LOCAL_MAFIA_LANGUAGE.English));
            // ko goes to Korean. GetContryData also returns this entry when it is given a null or
            // empty code.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ko, new ContryData(LOCAL_DEVICE_LANGUAGE.ko, LOCAL_MAFIA_LANGUAGE.Korean));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ku, new ContryData(LOCAL_DEVICE_LANGUAGE.ku, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.kj, new ContryData(LOCAL_DEVICE_LANGUAGE.kj, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.la, new ContryData(LOCAL_DEVICE_LANGUAGE.la, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lb, new ContryData(LOCAL_DEVICE_LANGUAGE.lb, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lg, new ContryData(LOCAL_DEVICE_LANGUAGE.lg, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.li, new ContryData(LOCAL_DEVICE_LANGUAGE.li, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ln, new ContryData(LOCAL_DEVICE_LANGUAGE.ln, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lo, new ContryData(LOCAL_DEVICE_LANGUAGE.lo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lt, new ContryData(LOCAL_DEVICE_LANGUAGE.lt, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lu, new ContryData(LOCAL_DEVICE_LANGUAGE.lu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.lv, new ContryData(LOCAL_DEVICE_LANGUAGE.lv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.gv, new ContryData(LOCAL_DEVICE_LANGUAGE.gv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mk, new ContryData(LOCAL_DEVICE_LANGUAGE.mk, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mg, new ContryData(LOCAL_DEVICE_LANGUAGE.mg, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ms, new ContryData(LOCAL_DEVICE_LANGUAGE.ms, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ml, new ContryData(LOCAL_DEVICE_LANGUAGE.ml, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mt, new ContryData(LOCAL_DEVICE_LANGUAGE.mt, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mi, new ContryData(LOCAL_DEVICE_LANGUAGE.mi, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mr, new ContryData(LOCAL_DEVICE_LANGUAGE.mr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mh, new ContryData(LOCAL_DEVICE_LANGUAGE.mh, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.mn, new ContryData(LOCAL_DEVICE_LANGUAGE.mn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.na, new ContryData(LOCAL_DEVICE_LANGUAGE.na, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nv, new ContryData(LOCAL_DEVICE_LANGUAGE.nv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nd, new ContryData(LOCAL_DEVICE_LANGUAGE.nd, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ne, new ContryData(LOCAL_DEVICE_LANGUAGE.ne, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ng, new ContryData(LOCAL_DEVICE_LANGUAGE.ng, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nb, new ContryData(LOCAL_DEVICE_LANGUAGE.nb, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nn, new ContryData(LOCAL_DEVICE_LANGUAGE.nn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.no, new ContryData(LOCAL_DEVICE_LANGUAGE.no, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ii, new ContryData(LOCAL_DEVICE_LANGUAGE.ii, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.nr, new ContryData(LOCAL_DEVICE_LANGUAGE.nr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.oc, new ContryData(LOCAL_DEVICE_LANGUAGE.oc, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.oj, new ContryData(LOCAL_DEVICE_LANGUAGE.oj, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.cu, new ContryData(LOCAL_DEVICE_LANGUAGE.cu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.om, new ContryData(LOCAL_DEVICE_LANGUAGE.om, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.@or, new ContryData(LOCAL_DEVICE_LANGUAGE.@or, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.os, new ContryData(LOCAL_DEVICE_LANGUAGE.os, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.pa, new ContryData(LOCAL_DEVICE_LANGUAGE.pa, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.pi, new ContryData(LOCAL_DEVICE_LANGUAGE.pi, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fa, new ContryData(LOCAL_DEVICE_LANGUAGE.fa, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.pl, new ContryData(LOCAL_DEVICE_LANGUAGE.pl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ps, new ContryData(LOCAL_DEVICE_LANGUAGE.ps, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.pt, new ContryData(LOCAL_DEVICE_LANGUAGE.pt, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.qu, new ContryData(LOCAL_DEVICE_LANGUAGE.qu, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.rm, new ContryData(LOCAL_DEVICE_LANGUAGE.rm, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.rn, new ContryData(LOCAL_DEVICE_LANGUAGE.rn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ro, new ContryData(LOCAL_DEVICE_LANGUAGE.ro, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ru, new ContryData(LOCAL_DEVICE_LANGUAGE.ru, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sa, new ContryData(LOCAL_DEVICE_LANGUAGE.sa, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sc, new ContryData(LOCAL_DEVICE_LANGUAGE.sc, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sd, new ContryData(LOCAL_DEVICE_LANGUAGE.sd, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.se, new ContryData(LOCAL_DEVICE_LANGUAGE.se, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sm, new ContryData(LOCAL_DEVICE_LANGUAGE.sm, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sg, new ContryData(LOCAL_DEVICE_LANGUAGE.sg, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sr, new ContryData(LOCAL_DEVICE_LANGUAGE.sr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.gd, new ContryData(LOCAL_DEVICE_LANGUAGE.gd, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sn, new ContryData(LOCAL_DEVICE_LANGUAGE.sn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.si, new ContryData(LOCAL_DEVICE_LANGUAGE.si, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sk, new ContryData(LOCAL_DEVICE_LANGUAGE.sk, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sl, new ContryData(LOCAL_DEVICE_LANGUAGE.sl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.so, new ContryData(LOCAL_DEVICE_LANGUAGE.so, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.st, new ContryData(LOCAL_DEVICE_LANGUAGE.st, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.es, new ContryData(LOCAL_DEVICE_LANGUAGE.es, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.su, new ContryData(LOCAL_DEVICE_LANGUAGE.su, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sw, new ContryData(LOCAL_DEVICE_LANGUAGE.sw, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ss, new ContryData(LOCAL_DEVICE_LANGUAGE.ss, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.sv, new ContryData(LOCAL_DEVICE_LANGUAGE.sv, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ta, new ContryData(LOCAL_DEVICE_LANGUAGE.ta, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.te, new ContryData(LOCAL_DEVICE_LANGUAGE.te, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tg, new ContryData(LOCAL_DEVICE_LANGUAGE.tg, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.th, new ContryData(LOCAL_DEVICE_LANGUAGE.th, LOCAL_MAFIA_LANGUAGE.Thai));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ti, new ContryData(LOCAL_DEVICE_LANGUAGE.ti, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.bo, new ContryData(LOCAL_DEVICE_LANGUAGE.bo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tk, new ContryData(LOCAL_DEVICE_LANGUAGE.tk, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tl, new ContryData(LOCAL_DEVICE_LANGUAGE.tl, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tn, new ContryData(LOCAL_DEVICE_LANGUAGE.tn, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.to, new ContryData(LOCAL_DEVICE_LANGUAGE.to, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tr, new ContryData(LOCAL_DEVICE_LANGUAGE.tr, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ts, new ContryData(LOCAL_DEVICE_LANGUAGE.ts, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tt, new ContryData(LOCAL_DEVICE_LANGUAGE.tt, LOCAL_MAFIA_LANGUAGE.English));
            // tw is the device key that languageData uses for TraditionalChinese, so changing this
            // line without changing the languageData entry makes the two directions disagree.
            contryData.Add(LOCAL_DEVICE_LANGUAGE.tw, new ContryData(LOCAL_DEVICE_LANGUAGE.tw, LOCAL_MAFIA_LANGUAGE.TraditionalChinese));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ty, new ContryData(LOCAL_DEVICE_LANGUAGE.ty, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ug, new ContryData(LOCAL_DEVICE_LANGUAGE.ug, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.uk, new ContryData(LOCAL_DEVICE_LANGUAGE.uk, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ur, new ContryData(LOCAL_DEVICE_LANGUAGE.ur, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.uz, new ContryData(LOCAL_DEVICE_LANGUAGE.uz, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.ve, new ContryData(LOCAL_DEVICE_LANGUAGE.ve, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.vi, new ContryData(LOCAL_DEVICE_LANGUAGE.vi, LOCAL_MAFIA_LANGUAGE.Vietnamese));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.vo, new ContryData(LOCAL_DEVICE_LANGUAGE.vo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.wa, new ContryData(LOCAL_DEVICE_LANGUAGE.wa, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.cy, new ContryData(LOCAL_DEVICE_LANGUAGE.cy, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.wo, new ContryData(LOCAL_DEVICE_LANGUAGE.wo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.fy, new ContryData(LOCAL_DEVICE_LANGUAGE.fy, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.xh, new ContryData(LOCAL_DEVICE_LANGUAGE.xh, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.yi, new ContryData(LOCAL_DEVICE_LANGUAGE.yi, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.yo, new ContryData(LOCAL_DEVICE_LANGUAGE.yo, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.za, new ContryData(LOCAL_DEVICE_LANGUAGE.za, LOCAL_MAFIA_LANGUAGE.English));
            contryData.Add(LOCAL_DEVICE_LANGUAGE.zu, new ContryData(LOCAL_DEVICE_LANGUAGE.zu, LOCAL_MAFIA_LANGUAGE.English));

            // Cleared for the same reason as contryData, so that the Add calls below do not throw
            // on a repeat call to InitLocaleData.
            languageData.Clear();
            // None is given the code "en", so a game language that was never chosen still turns
            // into a usable code in GetLanguageString.
            languageData.Add(LOCAL_MAFIA_LANGUAGE.None, LOCAL_DEVICE_LANGUAGE.en);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.Korean, LOCAL_DEVICE_LANGUAGE.ko);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.English, LOCAL_DEVICE_LANGUAGE.en);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.StandardChinese, LOCAL_DEVICE_LANGUAGE.zh);
            // TraditionalChinese → tw. Only one device code can be stored per game language, and
            // hk is left out, so the round trip is hk → TraditionalChinese → "tw".
            languageData.Add(LOCAL_MAFIA_LANGUAGE.TraditionalChinese, LOCAL_DEVICE_LANGUAGE.tw);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.Japanese, LOCAL_DEVICE_LANGUAGE.ja);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.Thai, LOCAL_DEVICE_LANGUAGE.th);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.French, LOCAL_DEVICE_LANGUAGE.fr);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.German, LOCAL_DEVICE_LANGUAGE.de);
            languageData.Add(LOCAL_MAFIA_LANGUAGE.Vietnamese, LOCAL_DEVICE_LANGUAGE.vi);
            // COUNT gets an entry too, so GetLanguageString returns "en" for it through this table
            // instead of through its own fallback. The result is "en" either way.
            languageData.Add(LOCAL_MAFIA_LANGUAGE.COUNT, LOCAL_DEVICE_LANGUAGE.en);
        }

        /// <summary>
        /// Reads the language code from the native locale of the singleton NativeManager's
        /// controller and passes it to the string overload. The empty-string, parse-failure and
        /// missing-key rules of that overload all apply to the device value.
        /// </summary>
        public static ContryData GetContryData()
        {
            // The platform value can arrive null or empty. The overload below treats that case
            // separately and returns the Korean entry.
            return GetContryData(Singleton.Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode);
        }

        /// <summary>
        /// Resolves a code string to a contryData entry in three cases. A null or empty code gives
        /// the ko entry. A code that Enum.Parse does not accept gives the en entry after logging an
        /// error. Any other code gives its own entry. For example, "FR" is lowercased to "fr",
        /// parses to LOCAL_DEVICE_LANGUAGE.fr, and returns the entry whose game language is French.
        /// "pt-BR" becomes "pt-br", fails to parse because of the hyphen, and falls back to the
        /// English entry.
        /// </summary>
        public static ContryData GetContryData(string languageString)
        {
            // A missing code does not fall back to English like a bad code does. It returns the
            // Korean entry, so the empty case and the parse-failure case give different game
            // languages.
            if (string.IsNullOrEmpty(languageString))
            {
                return contryData[LOCAL_DEVICE_LANGUAGE.ko];
            }

            // Enum.Parse(Type, string) compares names case-sensitively, and the device language
            // members are lowercase. Without this step, "EN" or "Ja" would fail to parse and drop
            // to the English fallback.
            languageString = languageString.ToLower();

            // Stays en when parsing throws, so an unknown code goes through the catch and ends up
            // on the English entry.
            LOCAL_DEVICE_LANGUAGE locale = LOCAL_DEVICE_LANGUAGE.en;

            try
            {
                // Enum.Parse throws on a name that is not a member. The bare catch below takes
                // that exception, so execution carries on with locale still set to en.
                locale = (LOCAL_DEVICE_LANGUAGE)Enum.Parse(typeof(LOCAL_DEVICE_LANGUAGE), languageString);
            }
            catch
            {
                // Only logs. The method still returns a result, the English entry, and the caller
                // gets no sign that the code was not recognised.
                Debug.LogError("Unsupported language code.");
            }

            // Uses the indexer, not TryGetValue, so a parsed value with no entry, or any value at
            // all before InitLocaleData has filled the table, throws KeyNotFoundException here.
            return contryData[locale];
        }

        /// <summary>
        /// Does not use languageData. It chooses between two codes with a fixed switch: Korean
        /// gives "ko" and every other game language, including Japanese, French or None, gives
        /// "en". For example, Japanese returns "en" here, but "ja" from GetLanguageString.
        /// </summary>
        public static string GetLanguageStringForUDW(LOCAL_MAFIA_LANGUAGE localMafiaLanguage)
        {
            switch (localMafiaLanguage)
            {
                case LOCAL_MAFIA_LANGUAGE.Korean: return "ko";
                case LOCAL_MAFIA_LANGUAGE.English: return "en";
            }
            // Fallback for every game language other than Korean and English, so this method only
            // ever returns "ko" or "en".
            return "en";
        }

        /// <summary>
        /// Turns a game language into a code by looking it up in languageData and taking the name
        /// of the device language enum member it points to. For example, Vietnamese →
        /// LOCAL_DEVICE_LANGUAGE.vi → "vi". The result depends on InitLocaleData having run,
        /// because an empty table sends every input to the fallback.
        /// </summary>
        public static string GetLanguageString(LOCAL_MAFIA_LANGUAGE localMafiaLanguage)
        {
            // Checking the key first means a missing entry, including every entry before
            // InitLocaleData has run, goes to the "en" fallback instead of throwing.
            if (languageData.ContainsKey(localMafiaLanguage))
            {
                // Enum.ToString gives the member name, and the values stored in languageData are
                // lowercase two-letter members, so the result is strings such as "ko", "zh" or
                // "tw".
                return languageData[localMafiaLanguage].ToString();
            }
            // Reached for any game language missing from languageData. It gives the same "en" that
            // None and COUNT map to inside the table.
            return "en";
        }
    }
}
